/*
 * Shows UserProperty's star count in a label at Start; later changes appear only when
 * Update_StarCount is called to read it again.
 */
using UnityEngine;

public class Stars_Num : MonoBehaviour 
{
	public UILabel m_Star_Num;
	private int m_StarCount;
	// Use this for initialization
	void Start ()
	{
		m_StarCount     = UserProperty.getInstance().StarCount;
		m_Star_Num.text = m_StarCount.ToString();
	}
	
	public void Update_StarCount()
	{
		m_StarCount     = UserProperty.getInstance().StarCount;
		m_Star_Num.text = m_StarCount.ToString();
	}
}
