/*
 * Camera hit effects driven by flags. shake jitters the position for a fixed 0.2 seconds of game
 * time, slow lowers Time.timeScale for a span of real time, and close_up pulls the field of view
 * toward a target. Update advances each active effect. Once shake and close-up are both idle,
 * fixTransform eases the field of view back to its starting value. Slow and close-up timers run on
 * unscaled time, so the slowdown does not stretch them.
 */
using UnityEngine;

public class CameraAttackMovement : MonoBehaviour
{
	public float shakeRadius;
	public float shakeSpeed;
	public float recoverSpeed;
	
	private Quaternion m_qua_Start;
	
	private Transform m_trans;
	private Transform m_trans_hero;
	private Camera m_cam;
	private float m_f_StartFOV;
	
	private bool m_b_Shakeable = false;
	//震动方向点
	private Vector3 m_v_RandomPoint;
	//看向的方向点
	private Vector3 m_v_LookAtPoint;
	private float m_f_ShakeTime = 0.2f;
	private float m_f_ShakeTimer;
	
	private bool m_b_CloseUpable = false;
	//camera特写时间
	private float m_f_CloseUpTime;
	private float m_f_CloseUpTimer;
	//特写viewfiled变化速度
	private float m_f_CloseUpSpeed;
	private float m_f_CloseUpOutSpeed;
	//目标拉近距离
	private float m_f_TargetFOV;
	
	private float m_f_SlowTime;
	private float m_f_SlowTimer;
	private bool m_b_Slowable = false;
	//对屏幕进行恢复参数
	private bool m_b_FixFinish = false;
	
	private float m_f_LastTime; //上一帧时间
	private float m_f_RealDelTime; //unscaleDeltatime
	
	/// <summary>
	/// Calls made while a shake is running neither restart nor extend it.
	/// </summary>
	public void shake()
		{
				if (m_b_Shakeable)
						{
								return;
						}
				m_b_Shakeable = true;
		}
	
	/// <summary>
	/// Example: slow(0.5f, 0.2f) runs the game at a fifth of its speed until half a real second has
	/// passed, then sets timeScale back to 1.
	/// </summary>
	public void slow(float time, float scale, bool force = false) //强制slow，会无视上一次的重置直接重置，不加的话只会慢一次
	{
		if (!force && m_b_Slowable)
				{
						return;
				}
		m_b_Slowable = true;
		m_f_SlowTime = time;
		m_f_SlowTimer = 0;
		Time.timeScale = scale;
	}
	
	public void close_up(float time, float speedIn, float speedOut, float fieldOfView, bool force = false)
	{
		if (!force && m_b_CloseUpable)
				{
						return;
				}
		m_b_CloseUpable = true;
		m_f_CloseUpTime = time;
		m_f_CloseUpTimer = 0;
		m_f_CloseUpSpeed = speedIn;
		m_f_CloseUpOutSpeed = speedOut;
		m_f_TargetFOV = fieldOfView;
	}
	
	void Start ()
	{
		m_trans = gameObject.transform;
		m_trans_hero = GameObject.FindWithTag("Player").transform;
		m_cam = gameObject.GetComponent<Camera>();
		m_f_StartFOV = m_cam.fieldOfView;
		m_qua_Start = transform.rotation;
		
		m_b_Shakeable = false;
		m_b_Slowable = false;
		m_b_CloseUpable = false;
		m_b_FixFinish = true;

		m_f_LastTime = Time.realtimeSinceStartup;
	}
	
	void Update ()
	{
		// Real frame time, unaffected by timeScale; Start seeds m_f_LastTime so the first frame's
		// value stays small.
		m_f_RealDelTime = Time.realtimeSinceStartup - m_f_LastTime;
		m_f_LastTime = Time.realtimeSinceStartup;
		if (m_b_Slowable)
		{
			slowUpdate();
		}
		if (m_b_CloseUpable)
		{
			closeUpUpdate();
		}
		if (m_b_Shakeable)
		{
			shakeUpdate();
		}

		if (!m_b_Shakeable && !m_b_CloseUpable && !m_b_FixFinish)
		{
			fixTransform();
		}
	}
	
	void shakeUpdate()
	{
		m_f_ShakeTimer += Time.deltaTime;
		if (m_f_ShakeTimer >= m_f_ShakeTime)
		{
			m_f_ShakeTimer = 0;
			m_b_Shakeable = false;
			m_b_FixFinish = false;
			return;
		}
		m_v_RandomPoint = m_trans.position;
		// Each frame aims at a random point within shakeRadius of the current position and moves a
		// fraction shakeSpeed * deltaTime of the way there.
		m_v_RandomPoint += UnityEngine.Random.insideUnitSphere * shakeRadius;
		m_trans.position = Vector3.Lerp(m_trans.position, 
			m_v_RandomPoint, shakeSpeed * Time.deltaTime);
	}
	
	void slowUpdate()
	{
		m_f_SlowTimer += m_f_RealDelTime;
		if (m_f_SlowTimer >= m_f_SlowTime)
		{
			m_f_SlowTimer = 0;
			Time.timeScale = 1;
			m_b_Slowable = false;
			m_b_FixFinish = false;
			return;
		}
	}
	
	//堵视线做法
	void closeUpUpdate()
	{
		m_f_CloseUpTimer += m_f_RealDelTime;
		if (m_f_CloseUpTimer >= m_f_CloseUpTime)
		{
			m_f_CloseUpTimer = 0;
			m_b_CloseUpable = false;
			m_b_FixFinish = false;
			return;
		}
		
		// Closes a fraction of the remaining gap each frame, scaled by game time, while the
		// duration is counted in real time.
		m_cam.fieldOfView = Mathf.Lerp(m_cam.fieldOfView, m_f_TargetFOV, m_f_CloseUpSpeed * Time.deltaTime);
	}
	
	void fixTransform()
	{
		m_cam.fieldOfView = Mathf.Lerp(m_cam.fieldOfView, m_f_StartFOV, m_f_CloseUpOutSpeed * Time.deltaTime);
		// Restoring counts as finished once the field of view is within 0.5 degrees of its
		// starting value.
		if (Mathf.Abs(m_cam.fieldOfView - m_f_StartFOV) <= 0.5f)
		{
			m_b_FixFinish = true;
		}
	}
}
