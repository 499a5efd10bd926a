/*
 * Switches between two choice panels on click, showing this one and hiding the other, but ignores
 * clicks while the pointer's rotation tween is enabled.
 */
using UnityEngine;

public class TP_Choose : MonoBehaviour 
{
	public GameObject m_Choose_GameObject;
	public GameObject m_Another_Choose_GameObject;
	public TweenRotation m_Pointer;

	public void Choose_OnClick()
	{
		if(m_Pointer.enabled)
		{
			return;
		}
		if(!m_Choose_GameObject.activeSelf)
		{
			m_Choose_GameObject.SetActive(true);
			m_Another_Choose_GameObject.SetActive(false);
		}
	}
}
