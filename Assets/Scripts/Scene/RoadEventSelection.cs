/*
 * Says which road content changed; StarEvent sends Sel_Star and TrapEvent sends Sel_Trap.
 */
using UnityEngine;

public enum RoadEventSelection
{
	Sel_RoadTile = 0,
	Sel_Star,
	Sel_Trap,
}
