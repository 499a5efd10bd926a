/*
 * Hides its panel on click, first showing the props box again when one is assigned.
 */
using UnityEngine;

public class TP_Close : MonoBehaviour 
{
	public GameObject m_Close_Sence;
	public GameObject m_PropsBox;

	public void Close_OnClick()
	{
		if(m_PropsBox != null)
		{
			m_PropsBox.SetActive(true);
		}
		m_Close_Sence.SetActive(false);
	}
}
