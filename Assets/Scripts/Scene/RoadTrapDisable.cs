/*
 * Holds a trap type id on a trap slot, which RoadTile collects from each slot in Awake.
 */
using UnityEngine;

public class RoadTrapDisable : MonoBehaviour
{
	public TrapTypeID m_trapID;
}
