// Stand-in for FXMaker's NcCurveAnimation (not FXMaker's code): the effect restarts, nothing more.
using UnityEngine;

public class NcCurveAnimation : MonoBehaviour
{
	[System.NonSerialized] public int m_ResetCount;
	public void ResetAnimation() { m_ResetCount++; }
}
