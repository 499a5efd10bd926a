/*
 * Counts down the resume after a pause from 3, one step per f_IntervalTime, updating the label and
 * replaying the scale tween at each step. At zero it restores Time.timeScale, turns sound back on
 * and deactivates its own object, so ResetToBeginning is needed before reuse.
 */
using UnityEngine;

public class BackGameTimer : MonoBehaviour {

	public float f_IntervalTime = 0.5f;
	private float m_f_RestTime = 0.0f;
	private float m_f_Timer = 0.0f;

	private UILabel label;
	private TweenScale m_TS;

	// need to be invoked before showing it
	public void ResetToBeginning()
	{
		m_f_RestTime = 3.0f;
		m_f_Timer = 0.0f;
		if (label != null)
		{
			label.text = m_f_RestTime.ToString();
		}
	}

	void Start () 
	{
		m_f_RestTime = 3.0f;
		m_f_Timer = 0.0f;
		label = GetComponent<UILabel>();
		label.text = m_f_RestTime.ToString();
		m_TS = GetComponent<TweenScale>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Uses unscaled time, so the countdown advances while Time.timeScale is 0; with the
		// default 0.5 the three steps take about 1.5 seconds.
		m_f_Timer += RealTime.deltaTime;
		if (m_f_Timer >= f_IntervalTime && m_f_RestTime > 0 )
		{
			m_f_Timer = 0;
			--m_f_RestTime;
			if (label != null)
			{
				label.text = m_f_RestTime.ToString();
			}
			m_TS.enabled = true;
			m_TS.ResetToBeginning();
		}
		if (m_f_RestTime <= 0 )
		{
			if (Time.timeScale == 0)
			{
				Time.timeScale = 1;
			}
			SoundPlayer.ToggleSound(true,true);
			gameObject.SetActive(false);

		}
		return;
	}
}
