/*
 * Drives the runner character every frame. Update reads keys and casts down from trans_CheckGround
 * to set grounding, then applies falling, tests the death bounds and pushes off walls. It then
 * dispatches on m_AIState to one state_ handler, and finally ticks PlayerProperty and PlayerProps.
 * enter_ methods switch m_AIState and start animation and effects, while state_ methods run each
 * frame for the current state. Traps and out-of-bounds positions call Dead; state_Dead then spends
 * a double life or helper flag to revive, or else shows the trap UI. Start and Update reach the
 * player's data through PlayerManager's static fields, which PlayerManager.Awake fills.
 */
using UnityEngine;
using System.Collections;


/// <summary>
/// Signature for the callbacks that enter_JumpUp invokes each time a jump starts.
/// </summary>
public delegate void PlayerJumpDelegate ();

public class PlayerCtrl : CharacterCtrlBase
{
	//状态变量
	bool m_bDead;
	//全部的行为控制
	AnimCtrl m_animCtrl;  //动作控制
	UICtrl m_uiCtrl;
	FXCtrl m_fxCtrl;

	public float f_JumpForce;
	public float f_JumpForceDouble;

	public Transform trans_CheckGround;
	/// <summary>
	/// Multiplier on m_fCheckGroundLenth for the longer ray that sets m_bGround; the exact-length
	/// ray in Update alone decides whether to apply falling.
	/// </summary>
	public float f_CheckGroundLenthMult;  //射线检测距离
	/// <summary>
	/// Set in Start as the y scale times the check transform's local y; for example, scale 2 and
	/// local y 0.5 give a ray of 1.
	/// </summary>
	float m_fCheckGroundLenth;

	/// <summary>
	/// True from enter_JumpUp until enter_TouchGround; while it is false, Jump resets m_iJumpCount.
	/// </summary>
	bool m_bJumping;
	/// <summary>
	/// Presses within one double-jump sequence: 1 after the grounded jump, then 2, which triggers
	/// the double jump and returns to 0.
	/// </summary>
	int m_iJumpCount;

	//滚动值
	bool m_bRollable;
	/// <summary>
	/// Controller center used while rolling; RollTimer restores m_fFirstCCCenter afterwards.
	/// </summary>
	public Vector3 m_fRollCCCenter = new Vector3 (0, 0.2f, 0);
	public float f_RollTime = 3;

	float m_fFirstCCHeight;
	Vector3 m_fFirstCCCenter;
	/// <summary>
	/// Half the starting controller height, computed in Start.
	/// </summary>
	float f_RollCCHeight;

	public Transform trans_CheckWall;
	/// <summary>
	/// Speed of the forward Translate in backOffRecover that returns the player after a push-back.
	/// </summary>
	public float f_BackkOffRecoverSpeed;  //检测到前方有障碍时后退
	

	public FXCtrl EffectCtrl{
		get{ 
			return this.m_fxCtrl;
		}
	}

	public UICtrl UserInterfaceCtrl{
		get{ 
			return this.m_uiCtrl;
		}
	}

	public bool IsDead{
		get{ 
			return this.m_bDead;
		}
	}
	/// <summary>
	/// Caches the sibling AnimCtrl, UICtrl and FXCtrl, passes the UI and effects controllers to
	/// PlayerInitManager, and puts the game event into normal play.
	/// </summary>
	protected override void Awake(){
		base.Awake ();
		this.m_animCtrl = this.GetComponent<AnimCtrl> ();
		this.m_uiCtrl=this.GetComponent<UICtrl>();
		PlayerInitManager.InitUICtrl(m_uiCtrl);
		this.m_fxCtrl = this.GetComponent<FXCtrl> ();
		PlayerInitManager.InitFXCtrl(m_fxCtrl);
		EventManager.SetGameEvent(GameEventType.Game_Normal);
	}

	/// <summary>
	/// Captures the ground-ray length and the controller's original height and center so Roll and
	/// RollTimer can shrink and restore them. It then enters RUN, starts MovementTimer and fires
	/// the start-of-game props.
	/// </summary>
	protected override void Start(){
		base.Start ();
		m_fCheckGroundLenth =transform.localScale.y* trans_CheckGround.localPosition.y;
		m_fFirstCCHeight = this.m_csCharacterCtrl.height;
		// For example, a controller height of 2 gives a roll height of 1.
		f_RollCCHeight = m_fFirstCCHeight * 0.5f;
		m_fFirstCCCenter = this.m_csCharacterCtrl.center;

		this.m_bDead = false;
		this.m_AIState = ERunnerState.RUN;
		this.m_animCtrl.Run ();
		StartCoroutine(this.MovementTimer());
		PlayerManager.m_csPlayerProperty.GameStartFunc(); //开始游戏时，激活道具功能
	}

	//死亡复活
	public void revive(){
		// Clears death, resets the game event and UI, moves to a fixed spawn point and forces
		// TOUCH_GROUND. Zeroing the jump speed or jump time, chosen by b_JumpByGravity, drops any
		// leftover jump. The player then gets one second of invincibility and base speed 30
		// through SetSpeedRecovery.
		this.m_bDead = false;
		EventManager.SetGameEvent(GameEventType.Game_Normal);
		this.m_uiCtrl.Revice ();
		this.m_thisTrans.position=new Vector3(-25.9f,20f,0);
		enter_TouchGround ();
		this.m_bJumping = false;
		if (b_JumpByGravity) {
			m_fJumpSpeed = 0f;
		} else {
			m_fJumpTime = 0.0f;
		}
		PlayerManager.m_csPlayerProperty.SetInvincible (1.0f);
		PlayerManager.m_csPlayerProperty.SetSpeedRecovery ();
		this.m_fxCtrl.RunningEffect (true);
	}

	void Update(){
		// Jump
		if (Input.GetKeyDown(KeyCode.Space))
		{
			Jump ();
		}
		//虚拟键盘测试道具
		if (Input.GetKeyDown(KeyCode.O)){
			PropsManager.PropFunctionByID(PropTypeID.Bone);
		}
		if (Input.GetKeyDown(KeyCode.P)){
			PropsManager.PropFunctionByID(PropTypeID.Hat);
		}
		if (Input.GetKeyDown(KeyCode.I)){
			PropsManager.PropFunctionByID(PropTypeID.Lightning);
		}
		//检测是否在地上
		this.m_bGround = this.RaycastOnceDown (this.trans_CheckGround,m_fCheckGroundLenth*f_CheckGroundLenthMult);
		//真正判断是否在地上的条件
		bool bGround =this.RaycastOnceDown (this.trans_CheckGround, m_fCheckGroundLenth);
		// Falling applies only when the exact ray misses, the player is not rising in JUMP_UP and
		// the bird is not in Bird_FlyHight. The sign of f_MaxFallSpeed sets the direction along
		// Vector3.up.
		if (!bGround &&
			this.m_AIState != ERunnerState.JUMP_UP &&
			BirdCtrl.CurState() != BirdEventType.Bird_FlyHight)
		{
			this.m_csCharacterCtrl.Move (Vector3.up * this.f_MaxFallSpeed * Time.deltaTime);
		}

		//死亡时检测位置
		if (!this.m_bDead)
		{
			// Falling below y -25 or passing left of x -48 kills the player. Dead sets m_bDead, so
			// this block runs once per death, not every frame.
			if (this.m_thisTrans.position.y < -25.0f)
			{
				this.Dead ();
				Debug.Log ("Fall Dead");
				this.FallFront ();
			}

			if (this.m_thisTrans.position.x < -48f)
			{
				this.Dead ();
				this.FallFront ();
			}
		}

		// This runs after the bounds test, so a death found this frame reaches state_Dead in the
		// same frame and a spare life revives at once.
		if (this.m_bDead)
		{
			this.state_Dead ();
		}

		//检测是否碰撞到墙壁
		if (isCollideWall()) {
			backOff();

		}else{
			backOffRecover();
		}

		//状态
		switch (this.m_AIState)
		{
			// Exactly one handler runs per frame; JUMP_UP is skipped entirely while the bird holds
			// Bird_FlyHight.
			case ERunnerState.RUN:
				this.state_Run ();
				break;
		
			case ERunnerState.JUMP_UP:
				if(BirdCtrl.CurState()!=BirdEventType.Bird_FlyHight){ //不是被鸟撞击状态下才允许跳跃
					this.state_JumpUp ();
				}
				break;
		
			case ERunnerState.TOUCH_GROUND: 
				this.state_TouchGround ();
				break;
		
			case ERunnerState.FALL: 
				this.state_FallFront ();
				break;
			case ERunnerState.FALL_2: 
				this.state_FallBack ();
				break;
			case ERunnerState.FLY: 
				this.state_Fly ();
				break;
		}
		//道具
		PlayerManager.m_csPlayerProperty.FunUpdate ();
		// Touch input is handled after movement and the prop timers, once per frame.
		PlayerManager.m_csPlayerProps.ScreenCheck ();
	} 

	//-----------------------------add event to character Jump-----------------

	event PlayerJumpDelegate m_eventJump;
	/// <summary>
	/// Records every delegate passed to AddJumpEvent so RemoveJumpEvent can unsubscribe them.
	/// </summary>
	ArrayList m_arrEventList=new ArrayList();
	/// <summary>
	/// Assigning when the event is null and using += otherwise give the same multicast result; each
	/// delegate is also added to m_arrEventList.
	/// </summary>
	public void AddJumpEvent(PlayerJumpDelegate e){
		if (m_eventJump == null) {
			m_eventJump = e;
		}else{
			m_eventJump+=e;
		}
		m_arrEventList.Add(e);
	} 

	/// <summary>
	/// Unsubscribes each delegate that AddJumpEvent recorded.
	/// </summary>
	public void RemoveJumpEvent(){
		foreach(PlayerJumpDelegate e in m_arrEventList){
			m_eventJump-=e;
		}
	} 
	//------------------------------------------------------------------------

	/*public ============================================================= */
	/// <summary>
	/// 人物跳跃
	/// </summary>
	public void Jump()
	{
		// With double jump enabled, the first press must come from the ground and sets the count
		// to 1, giving a normal jump. An airborne press then makes the count 2, which resets it to
		// 0 and marks a double jump. A third press in the air sees count 0 and returns. Without
		// double jump, only a living, grounded player jumps. A dead player never jumps.
		bool bDoubleJump = false;
		if (PlayerManager.m_csPlayerProperty.IsDoubleJump) {
			if (!m_bJumping) {
				m_iJumpCount=0;
			}
			if (!this.m_bGround || this.m_bDead) {
				if(m_iJumpCount==0 || this.m_bDead){
					return;
				}
			}
			m_iJumpCount++;
			if( m_iJumpCount==2){
				m_iJumpCount = 0;
				bDoubleJump=true;
			}
			
		} else {
			if(!this.m_bGround || this.m_bDead) return ;
		}
		this.enter_JumpUp(bDoubleJump);
		
	}
	/// <summary>
	/// 人物滚动
	/// </summary>
	public void Roll(){
		// Ignored while a roll is active. Otherwise it shrinks the controller for f_RollTime
		// seconds, after which RollTimer restores the values captured in Start.
		if(m_bRollable)return;		
		StartCoroutine(this.RollTimer(this.f_RollTime));
		m_bRollable = true;
		this.m_csCharacterCtrl.height = f_RollCCHeight;
		this.m_csCharacterCtrl.center = this.m_fRollCCCenter;
	}
	
	//计时，滚动
	IEnumerator RollTimer(float sec)
	{
		yield return new WaitForSeconds(sec);
		this.StopCoroutine (this.RollTimer (sec));
		m_bRollable = false;
		this.m_csCharacterCtrl.height = m_fFirstCCHeight;
		this.m_csCharacterCtrl.center = m_fFirstCCCenter;
	}

	/// <summary>
	/// FALL makes state_FallFront slow the speed gradually each frame, while FALL_2 (FallBack)
	/// makes state_FallBack zero the base speed at once.
	/// </summary>
	public void FallFront ()
	{
		this.m_AIState = ERunnerState.FALL;
		this.m_fxCtrl.BumpTrap();
		m_animCtrl.FallFront();
	}

	public void FallBack ()
	{
		this.m_AIState = ERunnerState.FALL_2;
		this.m_fxCtrl.BumpTrap();
		m_animCtrl.FallBack();
	}
	
	/// <summary> 角色死亡
	/// </summary>
	public void Dead ()
	{
		// Death props fire first, and GameDieFunc also cancels any speed-up. The game event then
		// switches to over and five running effects are turned off.
		PlayerManager.m_csPlayerProperty.GameDieFunc(); //激活死亡状态道具
		EventManager.SetGameEvent(GameEventType.Game_Over);

		this.m_bDead=true;
		this.m_fxCtrl.SpeedUpEffect (false);
		this.m_fxCtrl.DoubleStarEffect (false);
		this.m_fxCtrl.InvincibleEffect (false);
		this.m_fxCtrl.RunningEffect (false);
		this.m_fxCtrl.MagenticEffect (false);
	}

	/// <summary>
	/// Traps always receive TrapBreaking(2000) and cost a life only when invincibility is off, with
	/// TrapTrigger choosing the fall direction. Stars are collected the same way PlayerProps
	/// collects them on a slide hit.
	/// </summary>
	private void OnTriggerEnter(Collider collider){
		//触发的障碍物
		switch(collider.tag){
		case "Traps":
			TrapBase trapBase = collider.GetComponent<TrapBase>();
			trapBase.TrapBreaking(2000);
			if(!PlayerManager.m_csPlayerProperty.Invincible){
				TrapTrigger(trapBase.m_iTrapID);
				Dead();
			}
			break;
		case "Star":
			//道具触发
			m_fxCtrl.GetStar(collider);
			m_uiCtrl.SpawnStarFlag(this.world2NGUIPos (collider.transform.position));
			PlayerManager.m_csPlayerProperty.AddStar();
			RoadPerfabs.RemoveStarObject(collider.gameObject);
			break;	
		}
	}
	
	/// <summary>
	/// Maps each listed trap type to FallBack or FallFront. For any other ID the state is left
	/// unchanged, although OnTriggerEnter still calls Dead.
	/// </summary>
	void TrapTrigger(TrapTypeID trapId){
		switch(trapId){
		case TrapTypeID.FallTree:
			FallBack();
			break;
		case TrapTypeID.HugeRock:
			FallBack();
			break;
		case TrapTypeID.Rattan:
			FallBack();
			break;
		case TrapTypeID.Riprap:
			FallFront();
			break;
		case TrapTypeID.Shrub:
			FallFront();
			break;
		case TrapTypeID.SpiderWeb:
			FallBack();
			break;
		case TrapTypeID.Thoms:
			FallFront();
			break;
		case TrapTypeID.TreeBlight:
			FallBack();
			break;
		}
	}

	/// <summary>
	/// Subscribers are notified before the jump speed is set. When isDoubleJump is true, the
	/// double-jump force and animation replace the normal ones.
	/// </summary>
	protected override void enter_JumpUp (bool isDoubleJump=false)
	{
		this.m_AIState = ERunnerState.JUMP_UP;
		if(m_eventJump!=null){
			m_eventJump();
		}
		this.m_bJumping = true;
		m_fJumpSpeed= isDoubleJump?f_JumpForceDouble:f_JumpForce;
		if(!isDoubleJump){
			this.m_animCtrl.JumpUp ();
		}else{
			this.m_animCtrl.DoubleJumpUp();
		}
		this.m_fxCtrl.JumpUp (isDoubleJump);
	}

	/// <summary>跑步
	/// </summary>
	private void enter_Run ()
	{
		this .m_AIState = ERunnerState.RUN;
		this.m_animCtrl.Run ();
		this.m_fxCtrl.Enter_Run ();
	} 

	/// <summary>
	/// m_bMovement flips the x step between 0.011 and -0.011. While invincible, the player
	/// auto-jumps if a wall is within 5 units ahead or no ground lies within 20 below
	/// m_trsCheckTrans.
	/// </summary>
	private void state_Run ()
	{
		float fSpeedX = m_bMovement ? 0.011f : -0.011f;
		
		m_vecMoveDirection.x = fSpeedX;
		
		this.m_csCharacterCtrl.Move (m_vecMoveDirection * Time.deltaTime);

		if (PlayerManager.m_csPlayerProperty.Invincible) {
			if(RaycastFront(trans_CheckWall,5f)){
				Jump();
			}else if(!RaycastOnceDown(m_trsCheckTrans,20)){
				Jump();
			}
		}
		this.m_fxCtrl.Run ();
	}

	/// <summary>
	/// Clearing m_bJumping lets the next Jump reset the double-jump count.
	/// </summary>
	protected override void enter_TouchGround ()
	{
		base.enter_TouchGround ();
		this.m_bJumping = false;
		this.m_AIState = ERunnerState.TOUCH_GROUND;
		this.m_animCtrl.TouchGround ();
		this.m_fxCtrl.TouchGround ();
	}

	/// <summary>
	/// Stays in TOUCH_GROUND until the longer ground ray hits, then resumes running.
	/// </summary>
	private void state_TouchGround ()
	{
		if (this.m_bGround)
		{
			this.enter_Run ();
		}
	}

	/// <summary>
	/// Called every frame while dead. A double life is spent before a helper, and each grants one
	/// revive; with neither, the trap UI call repeats each frame.
	/// </summary>
	private void state_Dead ()
	{
		if (PlayerManager.m_csPlayerProperty.IsDoubleLife) {
			PlayerManager.m_csPlayerProperty.IsDoubleLife=false;
			this.revive ();
		}else if(PlayerManager.m_csPlayerProperty.IsHasHelper){
			PlayerManager.m_csPlayerProperty.IsHasHelper=false;
			this.revive();
		}else{
			this.m_uiCtrl.BumpTrap();
			return;
		}
	}
	
	private void state_FallFront ()
	{
		// Called every frame in FALL, so the slowdown is re-armed and the speed multiplier reset
		// to 1 each time.
		PlayerManager.m_csPlayerProperty.SetSlowlyDown ();
		this.m_csCharacterCtrl.Move (Vector3.up * this.f_MaxFallSpeed * Time.deltaTime);
	}

	private void state_FallBack ()
	{
		// The MoveSpeed setter writes the base speed, so this zeroes the base and leaves the
		// multiplier unchanged.
		PlayerManager.m_csPlayerProperty.MoveSpeed =0;
		this.m_csCharacterCtrl.Move (Vector3.up * this.f_MaxFallSpeed * Time.deltaTime);
	}
	
	/// <summary>
	/// 检测是否碰到墙壁
	/// </summary>
	/// <returns></returns>
	private bool isCollideWall(){
		return RaycastFront (this.trans_CheckWall, 2f);
	}

	/// <summary>
	/// 碰到墙壁后给人物向后的一个力
	/// </summary>
	private void backOff(){
		// Translate works in local space. The push uses the smoothed speed, so it scales with the
		// current run pace.
		this.m_thisTrans.Translate (Vector3.back* PlayerManager.m_csPlayerProperty.MoveSpeedSoft*Time.deltaTime);
	}

	/// <summary>
	/// 反弹恢复
	/// </summary>
	private void backOffRecover(){
		
		float posX = this.m_thisTrans.position.x;
		// Forward correction happens only while behind x -25.9, the same x revive respawns at.
		if (posX < -25.9f) {
			this.m_thisTrans.Translate (Vector3.forward*f_BackkOffRecoverSpeed*Time.deltaTime);
		}
	}

	
	/// <summary>
	/// FLY does nothing per frame; exit_Fly returns through TOUCH_GROUND, which goes back to RUN
	/// once grounded.
	/// </summary>
	public void enter_Fly ()
	{
		this.m_AIState = ERunnerState.FLY;
	}
	
	private void state_Fly ()
	{
	}
	
	public void exit_Fly ()
	{
		this.enter_TouchGround ();
	}

	//-------------------------------------------------------------
	private  Vector3 world2NGUIPos (Vector3 worldPos)
	{
		// Projects with the main camera, zeroes the depth, then unprojects with the NGUI UI camera
		// to place UI markers.
		Vector3 screenPos = Camera.main.WorldToScreenPoint (worldPos);
		screenPos.z = 0;
		return UICamera.currentCamera.ScreenToWorldPoint (screenPos); 
	}
}
