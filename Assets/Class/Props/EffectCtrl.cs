/*
 * Plays m_effectObject's particle system when SetActive is called, and stops it once more than
 * m_fLiftTime seconds (default 2) have passed since that call.
 */
using UnityEngine;

public class EffectCtrl : MonoBehaviour
{
	public GameObject m_effectObject;
	public float m_fLiftTime = 2f;
	
	private ParticleSystem m_partcleSys;
	private float m_fCurrTime;
	
	void Awake () 
	{
		m_partcleSys = m_effectObject.GetComponent<ParticleSystem>();
	}
	
	void Update () 
	{
		m_fCurrTime += Time.deltaTime;
		
		if (m_fCurrTime > m_fLiftTime)
		{
			m_partcleSys.Stop();
		}
	}
	
	public void SetActive()
	{
		m_fCurrTime = 0.0f;
		m_partcleSys.Play();
	}
}
