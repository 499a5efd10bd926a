/*
 * Like StarCtrl, but the star never scrolls. It only moves when the magnet is active and the
 * player's trans_CheckGround lies within 20 units in x.
 */
using UnityEngine;

public class StarCtrlTrap : MonoBehaviour 
{

    public float m_fRotaSpeed;
	public Transform m_transMesh;
	
	private Transform m_thisTrans;
	private Transform m_transPlayer;
	private Vector3   m_vCurPos;

	void Start () 
	{
		m_thisTrans = transform;
		m_transPlayer = PlayerManager.m_csPlayerCtrl.transform.FindChild("trans_CheckGround");
	}

	void Update () 
	{
		m_transMesh.Rotate(Vector3.up * m_fRotaSpeed * Time.deltaTime);
		
        if (PlayerManager.m_csPlayerProperty.Magneticable)
        {
			autoEatenUpdate();
        }
	}
	
	private void autoEatenUpdate()
	{
		// For example, a star at x 5 reacts to a player with x between -15 and 25. It then flies
		// toward the player at 150 units per second and otherwise stays put.
		bool bIsXcheck = m_transPlayer.position.x > m_thisTrans.position.x - 20.0f && m_transPlayer.position.x < m_thisTrans.position.x + 20.0f;
		
		if (bIsXcheck)
		{
			Vector3 vecDir = (m_transPlayer.position - m_thisTrans.position).normalized;
			m_thisTrans.position += vecDir * 150.0f * Time.deltaTime;
		}
	}
}
