/*
 * A summonable helper that exists as one static instance. GetObject puts it in play and resets its
 * call effect and stay timer. While running it speeds up toward m_fMoveSpeed and, with
 * m_bAutoAvoid, jumps automatically at obstacles or gaps. Touching a trap breaks the trap and
 * plays a one-shot attack. After m_fStayTime seconds in play it plays a hurt sound on snd_GameFX
 * and parks itself.
 */
using UnityEngine;
using System.Collections;

public class HerculesCtrl : CharacterCtrlBase
{
	public float m_fMoveSpeed;
	public float m_fStayTime;
	
	private float m_fCurMoveSpeed;
	
	public SoundPlayer	m_snd;
	public NcCurveAnimation	fx_Call;

	private static UnityEngine.GameObject m_thisObject;
	public static bool m_bInGame = false;
	
	private bool m_bJumping = false;
	private float m_fStayTimer = 0.0f;
	
	public static GameObject GetObject()
    {
		m_bInGame = true;
		
		HerculesCtrl csCtrl = m_thisObject.GetComponent<HerculesCtrl>();
		// Restarts the stay timer so every summon gets the full m_fStayTime.
		csCtrl.Reset();
		
		return m_thisObject;
    }
	
	public static void RemoveObject()
    {
		m_bInGame = false;
		// Clearing m_bInGame stops stayTimer from counting while the helper is parked.
		m_thisObject.transform.position = new Vector3(-100, 100, -100);
    }

	public void Reset()
	{
		fx_Call.ResetAnimation();
		m_fStayTimer = 0.0f;
	}

	protected override void Start()
	{
		m_bInGame = false;
		
		m_thisObject = gameObject;
		
		m_anim = GetComponent<Animator>();
		m_csCharacterCtrl = GetComponent<CharacterController>();
		m_AIState = ERunnerState.RUN;
		m_anim.Play("Run", 0, 0f);
	}

	void Update()
	{
		if (m_bAutoAvoid && m_AIState == ERunnerState.RUN)
		{
			
			// Jumps when RaycastFront reports a hit within 2 units, or when RaycastDoubleDown
			// reports no ground within 20.
			if (  RaycastFront(m_trsCheckTrans, 2f) 
				|| !RaycastDoubleDown(m_trsCheckTrans, 20f))
			{
				Jump();
			}
		}
		
		// The ground probe reaches only 90% of m_fDistFall.
		m_bGround = RaycastOnceDown(m_thisTrans, m_fDistFall * 0.9f);
		
		// Pulls down at 15 units per second only while airborne and once the jump timer has run
		// out.
		if (!m_bGround && m_fCurJumpTime <= 0.0f)
		{
			m_csCharacterCtrl.Move(Vector3.up * -15.0f * Time.deltaTime);
		}
		
		stayTimer();
		
		if (m_AIState == ERunnerState.RUN)
	    {
			state_Run();
	    }
	    else if(m_AIState == ERunnerState.JUMP_UP)
	    {
			state_JumpUp();
	    }
	    else if(m_AIState == ERunnerState.TOUCH_GROUND)
	    {
			state_TouchGround();
	    }
	    else if(m_AIState == ERunnerState.ATTACK)
	    {
			state_Attack();
	    }
	}

	
    private void Attack()
    {
        // Repeated trap hits during an attack do not restart the animation or the sound.
        if (m_AIState == ERunnerState.ATTACK)
        {
            return;
        }
        
        m_AIState = ERunnerState.ATTACK;
        m_anim.CrossFade("Attack", 0.05f, 0, 0.0f);
		m_snd.play("Sound/Prop/PROP_HerculesAttack", 1.0f, false);
    }

    public void Jump()
    {
        m_bJumping = true;
        
        m_fCurJumpTime = m_fJumpTime;
        
        m_AIState = ERunnerState.JUMP_UP;
        m_anim.CrossFade("JumpUp", 0.05f, 0, 0.0f);
    }
    
    private void state_Run()
    {
		if (m_fCurMoveSpeed < m_fMoveSpeed)
		{
			// The increase is 0.5 per frame, not per second. For example, with m_fMoveSpeed 10 the
			// helper reaches full speed in 20 frames.
			m_fCurMoveSpeed += 0.5f;
		}

		m_csCharacterCtrl.Move(transform.forward * Time.deltaTime * m_fCurMoveSpeed);
		m_csCharacterCtrl.Move(Vector3.up * f_MaxFallSpeed * Time.deltaTime);
    }

	
	/// <summary>
	/// Clears the jump flag and enters TOUCH_GROUND, which lasts one frame before Run.
	/// </summary>
	protected override void enter_TouchGround()
	{
		m_bJumping = false;
		m_AIState = ERunnerState.TOUCH_GROUND;
		m_anim.CrossFade("TouchGround", 0.09f, 0, 0f);
	}

    
    void state_TouchGround(){
		m_AIState = ERunnerState.RUN;
		m_anim.CrossFade("Run", 0.1f, 0, 0f);
    }
    private void state_Attack()
    {
        AnimatorStateInfo info = m_anim.GetCurrentAnimatorStateInfo(0);

        // Returns to Run once the Attack state on layer 0 is 80% through.
        if (info.IsName("Attack") && info.normalizedTime >= 0.8f)
        {
            m_AIState = ERunnerState.RUN;
            m_anim.CrossFade("Run", 0.1f, 0, 0.0f);
        }
    }
	
	void OnTriggerEnter(Collider collider)
	{
		if (collider.tag == "Traps") 
		{
			TrapBase csTrap = collider.GetComponent<TrapBase>();
			csTrap.TrapBreaking(2000);
			Attack();

		}
	}
	
	
	/// <summary>
	/// Waits sec seconds, then plays the hurt sound and parks the helper.
	/// </summary>
	private IEnumerator StayTimer (float sec)
	{
		yield return new WaitForSeconds(sec);
		
		GameObject.Find("snd_GameFX").GetComponent<SoundPlayer>().play("Sound/Prop/PROP_HerculesHurt", 1f, false);
		
		RemoveObject();
		StopCoroutine(StayTimer(0f));
	}
	
	/// <summary>
	/// Counts only while in play. For example, with m_fStayTime 10 the helper is removed 10 seconds
	/// after GetObject, and the timer resets to 0 for the next summon.
	/// </summary>
	private void stayTimer()
	{
		if (m_bInGame)
		{
			m_fStayTimer += Time.deltaTime;
			
			if (m_fStayTimer >= m_fStayTime)
			{
				m_fStayTimer = 0.0f;
				
				GameObject.Find("snd_GameFX").GetComponent<SoundPlayer>().play("Sound/Prop/PROP_HerculesHurt", 1f, false);
				
				RemoveObject();
				StopCoroutine(StayTimer(0f));
			}
		}
	}
}
