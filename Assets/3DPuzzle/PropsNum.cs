/*
 * Holds a public array of NGUI UILabel components and has no behaviour of its own.
 */
using UnityEngine;

public class PropsNum : MonoBehaviour {

	public UILabel[] m_csPropsNumUILables;
}
