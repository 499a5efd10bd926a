/*
 * Turns where the spinning pointer stopped into a prize category. If_Finish first runs Last_Award,
 * which reads the pointer's final local z angle and hands the matching ProbabilityTable entry to
 * TP_OnClick.Second_Judger. Only then does it ask TP_OnClick to show the award.
 */
using UnityEngine;

public class Pointer_Finish : MonoBehaviour 
{
	public GameObject m_Pointer_GameObject;
	public TP_OnClick m_TP_OnClick_CS;
	private float m_FinalRotation;
	
	public void If_Finish()
	{
		Last_Award();
		m_TP_OnClick_CS.Show_Award();
	}
	
	private void Last_Award()
	{
		// Sectors are tested in order with strict bounds. For example, 300 degrees falls in
		// 292–342 and picks p_Character_Clip. 159 matches the 110–160 test before the 158–200 one,
		// so it also gives a clip. An angle exactly on a bound, such as 70 or 292, matches
		// nothing, and Second_Judger is not called.
		m_FinalRotation = m_Pointer_GameObject.transform.localRotation.eulerAngles.z;
		if(m_FinalRotation > 70.0f && m_FinalRotation < 110)
		{
			m_TP_OnClick_CS.Second_Judger(ProbabilityTable.p_Character);
		}
		else if((m_FinalRotation > 292.0f && m_FinalRotation < 342) || (m_FinalRotation > 110 && m_FinalRotation < 160))
		{
			m_TP_OnClick_CS.Second_Judger(ProbabilityTable.p_Character_Clip);
		}
		else if(m_FinalRotation > 251.0f && m_FinalRotation < 292)
		{
			m_TP_OnClick_CS.Second_Judger(ProbabilityTable.p_Pet);
		}
		else if((m_FinalRotation > 200.0f && m_FinalRotation < 251) || (m_FinalRotation > 21.0f && m_FinalRotation < 70))
		{
			m_TP_OnClick_CS.Second_Judger(ProbabilityTable.p_Pet_Clip);
		}
		else if(m_FinalRotation > 158.0f && m_FinalRotation < 200)
		{
			m_TP_OnClick_CS.Second_Judger(ProbabilityTable.p_Star);
		}
		else if((m_FinalRotation > 0.0f && m_FinalRotation < 21) || (m_FinalRotation > 342.0f && m_FinalRotation < 360))
		{
			m_TP_OnClick_CS.Second_Judger(ProbabilityTable.p_Diamond);
		}
	}
}
