/*
 * A summonable companion runner that exists as one static instance, registered in Start. GetObject
 * puts it in play, reset to the Run state, and RemoveObject parks it at (-10, -10, -100). Each
 * Update applies a fall move while airborne, refreshes the ground flag and runs the handler for
 * the current state. Jump is subscribed to the player's jump event, so the companion jumps
 * together with the player, but only while in play. Touching a trap breaks it, and unless the
 * player is invincible the companion falls, is removed and grants the player one second of
 * invincibility.
 */
using UnityEngine;

public class DoubyCtrl : CharacterCtrlBase
{
		public SoundPlayer	m_snd;
		public NcCurveAnimation	fx_Call;

		/// <summary>
		/// Set in Start. GetObject and RemoveObject dereference it, so they need Start to have run
		/// first.
		/// </summary>
		private static UnityEngine.GameObject m_thisObject;
		public static bool m_bInGame = false;
		

		private bool m_bJumping = false;
		public float f_JumpForce;
		public float f_JumpForceDouble;

		public static GameObject GetObject()
	    {
			// Resets state, animation, jump timer and the call effect so each summon starts fresh
			// in Run.
			m_bInGame = true;
			
			DoubyCtrl csCtrl = m_thisObject.GetComponent<DoubyCtrl>();
			csCtrl.m_AIState = ERunnerState.RUN;
			csCtrl.m_anim.Play("Run", 0, 0.0f);
			csCtrl.m_fCurJumpTime = 0.0f;
			csCtrl.fx_Call.ResetAnimation();
			return m_thisObject;
	    }
		
		public static void RemoveObject()
	    {
			m_thisObject.transform.position = new Vector3(-10, -10, -100);
			m_bInGame = false;
	    }
	
		protected override void Awake()
		{ 
 			base.Awake();
		}
	
		protected override void Start()
		{ 
			base.Start();
		    m_bInGame = false;
			
			m_thisObject = gameObject;
			
			m_anim = GetComponent<Animator>();
			m_csCharacterCtrl = GetComponent<CharacterController>();
			m_AIState = ERunnerState.JUMP_UP;
			
			m_anim.Play("JumpUp", 0, 0f);
			StartCoroutine(MovementTimer());
			
			// Jump returns early unless m_bInGame, so the subscription stays harmless while the
			// companion is parked.
			PlayerManager.m_csPlayerCtrl.AddJumpEvent(Jump);
		}

	
		void Update()
		{
			
		    // The fall move is skipped during JUMP_UP so it does not fight the upward jump.
		    if (!m_bGround && m_AIState != ERunnerState.JUMP_UP)
		    {
				m_csCharacterCtrl.Move(Vector3.up * f_MaxFallSpeed * Time.deltaTime);
			}
			
			m_bGround = RaycastOnceDown(m_thisTrans, m_fDistFall);
			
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
		    else if(m_AIState == ERunnerState.FALL)
		    {
				state_Fall();
		    }
		}
		
		public void Jump()
		{
			if (!m_bInGame)
			{
				return;
			}
			
			m_bJumping = true;
			
			// Without gravity jumping, the jump timer is refilled. With it, a jump from any state
			// other than JUMP_UP uses f_JumpForce, and a jump while already rising uses
			// f_JumpForceDouble as a double jump.
			if (!b_JumpByGravity)
			{
				m_fCurJumpTime = m_fJumpTime;
			}
			else
			{
				if (m_AIState != ERunnerState.JUMP_UP)
				{
					m_fJumpSpeed = f_JumpForce;
				}
				else
				{
					m_fJumpSpeed = f_JumpForceDouble;
				}
			}
			
			m_AIState = ERunnerState.JUMP_UP;
			m_anim.CrossFade("JumpUp", 0.05f, 0, 0f);
		}
		
		private void Fall()
		{
			m_AIState = ERunnerState.FALL;
			m_anim.CrossFade("die", 0.05f, 0, 0f);
			m_snd.play("Sound/Prop/PROP_DobbyHurt", 1f, false);
			RemoveObject();
			// The one-second invincibility also stops further trap hits from calling Fall again,
			// because OnTriggerEnter checks Invincible.
			PlayerManager.m_csPlayerProperty.SetInvincible(1.0f);
		}
		
		void OnTriggerEnter(Collider collider)
		{
			if (collider.tag == "Traps") 
			{
				TrapBase csTrap = collider.GetComponent<TrapBase>();
				csTrap.TrapBreaking(2000);

				if(!PlayerManager.m_csPlayerProperty.Invincible)
				{
					Fall();
				}
			}
		}
		
	    
	    private void state_Run()
	    {
			// Only x is overwritten, so the other components of m_vecMoveDirection carry over.
			// This gives ±0.011 units per second depending on m_bMovement.
			float fMoveDir = m_bMovement ? 0.011f : -0.011f;
			m_vecMoveDirection.x = fMoveDir;
			m_csCharacterCtrl.Move(m_vecMoveDirection * Time.deltaTime);
			
			if (!m_snd.isPlaying())
			{
				m_snd.play("Sound/Prop/PROP_DobbyRun", 0.3f, false);
			}
	    }
		
		protected override void enter_TouchGround()
		{
			m_bJumping = false;
			m_AIState = ERunnerState.TOUCH_GROUND;
			m_anim.CrossFade("TouchGround", 0.09f, 0, 0f);
		}

	    
	    private void state_TouchGround()
    	{
			// TOUCH_GROUND lasts a single frame before Run resumes.
			m_AIState = ERunnerState.RUN;
			m_anim.CrossFade("Run", 0.1f, 0, 0f);
	    }
		
		private void state_Fall()
	    {
			// Drifts backward at the player's move speed while also moving by f_MaxFallSpeed along
			// up.
			m_csCharacterCtrl.Move(Vector3.right * -PlayerManager.m_csPlayerProperty.MoveSpeed * Time.deltaTime);
			m_csCharacterCtrl.Move(Vector3.up * f_MaxFallSpeed * Time.deltaTime);
	    }
}
