/*
 * Runs a one-time tutorial as a step counter advanced by Update. Each step polls game state, and
 * when its cue appears it usually slows time to 0.1 and logs a hint. Once the player has acted, it
 * restores normal speed and increments m_iStepCounter. The steps cover the end of the opening
 * sprint, DoubyCtrl entering, jumping over and then breaking traps, a bubble, and the bird's
 * arrival and high flight. At step 8 it clears the new-player flag, saves user properties and
 * destroys itself. Jumps reach it through the event registered on the player in Start.
 */
using UnityEngine;

public class NewFishGuider : MonoBehaviour {
	
	private const int MAX_GUIDE_STEP = 6;
	
	private int m_iStepCounter;
	
	private PlayerCtrl m_csPlayerCtrl;
	
	private bool m_bGuideJump;
	private bool m_bTrapCome;
	private int m_iLastBreakCount;
	private float m_fSecondCheckWaitTimer;
	private float m_fSecondCheckWaitTime = 1.0f;
	
	private bool m_bFirstBubbleCome;
	private int m_iLastBubbleCount;
	
	private bool m_bBirdCome;
	private float m_fBirdSlowTimer;
	private float m_fBirdSlowTime = 3.0f;
	
	private bool m_bCome2Award;
	private float m_fSlideTipTimer;
	private float m_fSlideTipTime = 3.0f;
	
	// Use this for initialization
	void Start ()
	{
		m_iStepCounter 	= 1;// 冲刺
		
		m_csPlayerCtrl 	= PlayerManager.m_csPlayerCtrl;
		m_csPlayerCtrl.AddJumpEvent(GuideJump);
		
        // Traps stay in safe mode until step 2 ends and switches them back to normal.
        TrapEvent.SetTrapEvent(TrapEventType.Trap_Safe);
	}
	
	void GuideJump()
	{
		Debug.Log(m_iStepCounter);
		// A jump counts only during step 3 after a trap has been spotted; earlier jumps are
		// ignored.
		if( m_iStepCounter == 3 && m_bTrapCome )
		{
			m_bGuideJump = true;
		}
	}
	// Update is called once per frame
	void Update ()
	{
		// The U key removes the DoubyCtrl object at any step.
		if (Input.GetKeyDown(KeyCode.U))
		{
			DoubyCtrl.RemoveObject();
		}
		switch( m_iStepCounter )
		{
		case 1:
			SprintUpdate();
			break;
		case 2:
			DobbyComeOutUpdate();
			break;
		case 3:
			FirstTrapUpdate();
			break;
		case 4:
			SecondTrapUpdate();
			break;
		case 5:
			FirstBubbleUpdate();
			break;
		case 6:
			GodBirdComeOutUpdate();
			break;
		case 7:
			AwardLevelUpdate();
			break;
		case 8:
			GuideOver();
			break;
		}
	}
	
	void GuideOver()
	{
		UserProperty.getInstance().IsNewFish	= false;
		GameXmlReader.getInstance().updateUserProperty(UserProperty.getInstance());
		Destroy(gameObject);
	}
	
	//冲刺完毕
	void SprintExit()
	{
		m_iStepCounter++;
		// Time stays at 0.1 through all of step 2, until DoubyCtrl reports it is in game.
		Time.timeScale = 0.1f;
		Debug.Log("冲刺结束，提示玩家点击宠物技能");
		Debug.Log("多比可以帮您抵挡前方靠近的陷阱哦！");
	}
	
	void SprintUpdate()
	{
		if (!PlayerManager.m_csPlayerProperty.Invincible)
		{
			SprintExit();
		}
	}
	
	void DobbyComeOutExit()
	{
		m_iStepCounter++;
		Time.timeScale = 1.0f;
        TrapEvent.SetTrapEvent(TrapEventType.Trap_Normal);
	}
	
	void DobbyComeOutUpdate()
	{
		if (DoubyCtrl.m_bInGame)
		{
			DobbyComeOutExit();
		}
	}
	
	//--------跳跃指引，放缓时间调用鼠标跳跃
	void FirstTrapExit()
	{
		m_iStepCounter++;
		Time.timeScale 	= 1.0f;
		m_bTrapCome		= false;
	}
	
	void FirstTrapUpdate()
	{
		if ( !m_bTrapCome )
		{
			transform.position	= m_csPlayerCtrl.transform.position;
			// Looks 15 units ahead along +X from the player's position.
			TrapTypeID trapType	= CheckTrapRight(transform, 15.0f);
			if (trapType != TrapTypeID.Null)
			{
				m_bTrapCome		= true;
				Time.timeScale 	= 0.1f;
				Debug.Log("点击跳跃键 可以越过陷阱哦！");
			}
		}
		else if (m_bGuideJump)
		{
			FirstTrapExit();
		}
	}
	
	//--------解除陷阱指引，放缓时间调用鼠标解除陷阱
	void SecondTrapExit()
	{
		m_iStepCounter++;
		Time.timeScale 	= 1.0f;
		m_bTrapCome		= false;
		// The bubble count is saved here so step 5 reacts only to a bubble spawned after this
		// point.
		m_iLastBubbleCount	= PropBubble.g_BubbleSpawnCounter;
		
		m_fSecondCheckWaitTimer	= 0.0f;
	}
	
	void SecondTrapUpdate()
	{
		// Waits one second of scaled time after step 4 begins before scanning, then looks 60 units
		// ahead.
		m_fSecondCheckWaitTimer	+= Time.deltaTime;
		if (m_fSecondCheckWaitTimer < m_fSecondCheckWaitTime)
		{
			return;
		}
		
		if (!m_bTrapCome)
		{
			transform.position	= m_csPlayerCtrl.transform.position;
			TrapTypeID trapType	= CheckTrapRight(transform, 60.0f);
			if (trapType != TrapTypeID.Null)
			{
				m_bTrapCome		= true;
				Time.timeScale 	= 0.1f;
				// Progress is measured against the break count at detection, so only a trap broken
				// after the prompt ends the step.
				m_iLastBreakCount	= PlayerManager.m_csPlayerProperty.BreakTrapCount;
				Debug.Log("可以点击解除陷阱");
			}
		}
		else if (PlayerManager.m_csPlayerProperty.BreakTrapCount > m_iLastBreakCount)
		{
			SecondTrapExit();
		}
	}
	
	//--------泡泡指引，放缓时间
	void FirstBubbleExit()
	{
		m_iStepCounter++;
		Time.timeScale 	= 1.0f;
	}
	 
	void FirstBubbleUpdate()
	{
		if (!m_bFirstBubbleCome)
		{
			if (PropBubble.g_BubbleSpawnCounter > m_iLastBubbleCount)
			{
				m_bFirstBubbleCome	= true;
				Time.timeScale 		= 0.1f;
				Debug.Log("点击泡泡可以获得道具（闪电符号）哦！");
			}
		}
		else if ( !PropBubble.g_CurBubble.gameObject.activeSelf)
		{
			// The step ends once PropBubble.g_CurBubble's GameObject has been deactivated.
			FirstBubbleExit();
		}
	}
	
	
	//--------坐上神鸟，放缓时间
	void GodBirdComeOutExit()
	{
		m_iStepCounter++;
		Time.timeScale	= 1.0f;
		m_bBirdCome		= false;
	}
	
	void GodBirdComeOutUpdate()
	{
		transform.position	= m_csPlayerCtrl.transform.position;
		if (!m_bBirdCome)
		{
			if (BirdCtrl.m_bInGame)
			{
				Debug.Log("Dist");
				// The bird cue fires when the bird is within 15 units of the player.
				if (Vector3.Distance(BirdCtrl.GetObject().transform.position, transform.position) < 15.0f)
				{
					m_bBirdCome		= true;
					Time.timeScale 	= 0.1f;
					Debug.Log("坐上神鸟，您就可以到达下一个地方啦！");
				}
			}
		}
		else
		{
			// Dividing by timeScale turns slowed deltaTime back into real seconds. At scale 0.1 a
			// 0.002 s frame adds 0.02, so the three-second pause lasts three real seconds.
			m_fBirdSlowTimer	+= Time.deltaTime / Time.timeScale;
			if (m_fBirdSlowTimer >= m_fBirdSlowTime)
			{
				m_fBirdSlowTimer	= 0.0f;
				GodBirdComeOutExit();
			}
		}
	}
	
	void AwardLevelExit()
	{
		m_iStepCounter++;
		Debug.Log("指引结束");
		Time.timeScale = 1.0f;
	}
	
	void AwardLevelUpdate()
	{
		if (!m_bCome2Award)
		{
			// Step 7 waits until the bird is in game and in its high-flight state.
			if (BirdCtrl.m_bInGame && BirdCtrl.m_AIState == BirdEventType.Bird_FlyHight)
			{
				m_bCome2Award	= true;
				Time.timeScale	= 0.1f;
				
				Debug.Log("在触摸屏上下滑动，可上下移动神鸟");
			}
		}
		else if (BirdCtrl.m_bInGame)
		{
			// Counted in real seconds like the bird pause; it stops advancing while the bird is
			// out of the game.
			m_fSlideTipTimer	+= Time.deltaTime / Time.timeScale;
			if (m_fSlideTipTimer >= m_fSlideTipTime)
			{
				m_fSlideTipTimer	= 0.0f;
				AwardLevelExit();
			}
		}
	}
	
	RaycastHit hit;
	
	TrapTypeID CheckTrapRight(Transform trans_Check, float dist)
	{
		TrapTypeID trapType	= TrapTypeID.Null;
		
		// Uses the first collider hit, so anything else in front hides a trap behind it. The trap
		// ID is read from TrapBase on the hit object.
		if (Physics.Raycast(trans_Check.position, Vector3.right, out hit, dist))
		{
			GameObject obj	= hit.collider.gameObject;
			if (obj.CompareTag("Traps"))
			{
				trapType	= obj.GetComponent<TrapBase>().m_iTrapID;
			}
		}
		
		return trapType;
	}
}
