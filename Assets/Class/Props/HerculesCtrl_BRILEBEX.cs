/*
 * A standalone runner with its own gravity jump and raycasts. It moves forward at f_MoveSpeed and
 * is pulled down at 10 units per second whenever it is not jumping. With b_AutoAvoid it jumps at
 * obstacles or gaps and attacks on key 1; without it, Space triggers a jump. A jump sets the
 * vertical speed to f_JumpForce, which f_Gravity changes every frame. It lands once it is
 * descending and ground lies within f_DistFall.
 */
using UnityEngine;

public class HerculesCtrl_BRILEBEX : MonoBehaviour 
{
	public float f_MoveSpeed = 3.0f;
	public float f_JumpForce;
	public float f_Gravity;
    public bool b_AutoAvoid;
	
	private Animator m_anim;
	private CharacterController m_cc;
	
	private ERunnerState m_AIState;

	private bool m_b_Jumping = false;
	
	private float m_f_CurJumpSpeed;
	
	public float f_DistFall;
	public Transform m_trsCheckTrans;
	public LayerMask m_lmRaycastMask;

	// Use this for initialization
	void Start () 
	{
		m_anim = GetComponent<Animator>();
		m_cc = GetComponent<CharacterController>();
		
		m_b_Jumping = false;
		m_AIState = ERunnerState.RUN;
		m_anim.Play("Run");
	}
	
	
	
	
	private void AnimateStateSwitchOver()
	{

	}

	void Update()
	{
		if (!m_b_Jumping)
		{
			m_cc.Move(Vector3.up * -10.0f * Time.deltaTime);
		}
		
		if (b_AutoAvoid)
		{
			if (m_AIState == ERunnerState.RUN)
			{
				if (  RaycastFront(m_trsCheckTrans, 2f) 
					|| !RaycastDown(m_trsCheckTrans, 20f))
				{
					Jump();
				}
			}
			
			// Attacks are only possible on the ground.
			if (!m_b_Jumping && Input.GetKeyDown(KeyCode.Alpha1))
			{
				Attack();
			}
		}
		else
		{
			if (!m_b_Jumping && Input.GetKeyDown(KeyCode.Space))
			{
				Jump();
			}
		}
		
		// If no ground lies within 2 units below while not jumping, the runner enters
		// TOUCH_GROUND, which waits for isGrounded before returning to Run.
		if(m_AIState != ERunnerState.TOUCH_GROUND && !RaycastDown(transform, 2f) && !m_b_Jumping)
		{
			m_AIState = ERunnerState.TOUCH_GROUND;
			m_anim.CrossFade("TouchGround", 0.05f);
		}
		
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
	
	private void state_Run()
	{
		m_cc.Move(transform.forward * f_MoveSpeed * Time.deltaTime);
	}

	
	
	private void state_JumpUp()
	{
		RaycastHit hit;
		// Landing is only checked while descending (speed ≤ 0). Comparing squared distances avoids
		// a square root. For example, with f_DistFall 0.5 a hit 0.4 below gives 0.16 < 0.25, so
		// the runner lands.
		if (m_f_CurJumpSpeed <= 0.0f && Physics.Linecast(transform.position, transform.position - Vector3.up * 20.0f, out hit))
		{
			if ((hit.point - transform.position).sqrMagnitude < f_DistFall * f_DistFall)
			{
				m_b_Jumping = false;
				m_AIState = ERunnerState.TOUCH_GROUND;
				m_anim.CrossFade("TouchGround", 0.09f);
				return;
			}
		}
		
		JumpUpdate();
	}
	
	
	private void state_TouchGround()
	{
		if(m_cc.isGrounded){
			m_b_Jumping = false;
			m_AIState = ERunnerState.RUN;
			m_anim.CrossFade("Run", 0.09f);
		}
	}
	
	
	private void state_Attack()
	{
		AnimatorStateInfo info = m_anim.GetCurrentAnimatorStateInfo(0);

		if (info.IsName("Attack") && info.normalizedTime >= 0.8f)
		{
			m_AIState = ERunnerState.RUN;
			m_anim.CrossFade("Run", 0.09f);
		}
	}
	
	
	private void Attack()
    {
        if (m_AIState == ERunnerState.ATTACK)
        {
            return;
        }
        
        m_AIState = ERunnerState.ATTACK;
        m_anim.CrossFade("Attack", 0.05f);
    }
	
	
	public void Jump()
	{
		m_b_Jumping = true;
		
		m_f_CurJumpSpeed = f_JumpForce;
		
		m_AIState = ERunnerState.JUMP_UP;
		m_anim.CrossFade("JumpUp", 0.05f);
	}

	
	private void JumpUpdate()
	{
		// f_Gravity must be negative for the speed to reach 0 and allow landing. For example,
		// f_JumpForce 10 and f_Gravity -20 reach the apex after 0.5 s.
		m_f_CurJumpSpeed += f_Gravity * Time.deltaTime;
		m_cc.Move(Vector3.up * m_f_CurJumpSpeed * Time.deltaTime);
	}
	
	
	/// <summary>
	/// Ground counts if either the ray under the transform or a second ray 0.5 further along +x
	/// hits a layer in m_lmRaycastMask.
	/// </summary>
	private bool RaycastDown(Transform trans_Cast, float dist)
	{
		RaycastHit hit;
		if(Physics.Raycast(trans_Cast.position, -Vector3.up, out hit, dist, m_lmRaycastMask.value))
		{
			return true;
		}
		
		Vector3 castPos = trans_Cast.position;
		castPos.x += 0.5f;
		if(Physics.Raycast(castPos, -Vector3.up, out hit, dist, m_lmRaycastMask.value))
		{
			return true;
		}

		return false;
	}
	
	/// <summary>
	/// Casts along world +x, not transform.forward.
	/// </summary>
	private bool RaycastFront(Transform trans_Cast, float dist)
	{
		RaycastHit hit;
		if(Physics.Raycast(trans_Cast.position, Vector3.right, out hit, dist, m_lmRaycastMask.value))
		{
			return true;
		}
		
		
		
		return false;
	}

}
