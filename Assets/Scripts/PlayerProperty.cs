/*
 * Holds run statistics and timed power-up state, advanced when PlayerCtrl calls FunUpdate each
 * frame: distance, speed, level time and then each power-up timer. Start sorts the user's money
 * props into start, death and game-over lists, which GameStartFunc, GameDieFunc and GameOverFunc
 * fire and clear. Effective speed is the base m_fMoveSpeed times the m_fSpeedUp multiplier, and
 * distance, score and pass time derive from it. SpeedUpdate writes through
 * PlayerManager.m_csPlayerProperty, so that static must point at this instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerProperty : MonoBehaviour {

	/// <summary>
	/// The score weight of a broken trap.
	/// </summary>
	public const int   TrapScoreWeight= 30;  //障碍物的积分权重
	/// <summary>
	/// Static and incremented by each GameStartFunc; this class never resets it.
	/// </summary>
	static public int   LevelCounter=0;	

    float m_fDistance;
	/// <summary>
	/// Base speed; MoveSpeed multiplies it by m_fSpeedUp.
	/// </summary>
	float m_fMoveSpeed=30;
	/// <summary>
	/// Smoothed speed that SpeedUpdate eases toward MoveSpeed; backOff uses it for push-backs.
	/// </summary>
	float m_fMoveSpeedSoft=30;
	float m_fSpeedUp=1.0f; //疾跑加速度
	/// <summary>
	/// Stars added per pickup; SetDoubleStar raises it to 2 until DoubleStarTimer resets it to 1.
	/// </summary>
	int m_fStarIncreateCount=1;//星星增加倍数
	int m_iBreakPower=1;//道具破坏值
	int m_iResultStarMult=1;
	int m_iResultScoreMult=1;
	int m_iResultDiamondMult=1;

	bool m_bDoubleJump=true;//是否可以执行双跳跃

	//增加速度
	float m_fSpeedUpTime=15;
	/// <summary>
	/// SpeedUpdate multiplies the base speed by 1.1 every m_fSpeedUpTime seconds up to this cap:
	/// 30, 33, 36.3 and so on, stopping at 60.
	/// </summary>
	float m_fMaxSpeed=60;
    
    int m_iBreakTrapCount;
	/// <summary>
	/// Power-up countdowns share one rule: values of 0 or more count down, the reset runs once just
	/// below zero, and values below -1 stay idle.
	/// </summary>
	float m_fInvincibleSpendTime;
	/// <summary>
	/// Reciprocal of the base speed when Start runs, so PassTime assumes that speed throughout.
	/// </summary>
	float m_fOneByMoveSpeed;
	float m_fSpeedUpSpendTime; //加速剩余时间
	int m_iStarCount;     //获得的星星数量
	float m_fStarIncreateSpendTime;//增加两倍时间
	int m_iDiamondCount;  //获得的钻石数量
	bool m_bSlideBreak;   //破坏其他道具bool标记
	float m_fSlideSpendTime; //破坏消耗时间
	float m_fPowerUpSpendTime;//增强攻击力的时间
	bool m_bRecordBreaking; //这一次游戏是否破纪录bool变量
	bool m_bMagnetic;       //磁性
	float m_fMagneticTime;
	float m_fMagneticTimer;//磁性计时器

	IFunctionProp[] m_arrProps;
	Character m_Character;
	Pet m_Pet;

	List<IFunctionProp> m_lstStartProp;  //道具列表
	List<IFunctionProp> m_lstDieProp;
	List<IFunctionProp> m_lstOverProp;

	bool m_bChangeCharacter;
	bool m_bLifeAgain;
	float m_fMorePropRate;  //道具触发概率

	float m_fLevelPassTime; //进入关卡时间

	float m_fSpeedUpTimer;
	bool m_bSlowing;  //减速
	bool m_bRecovering; //恢复速度

	public int ResultStarMult{
		set{ m_iResultStarMult=value;
		}
	}

	public int ResultScoreMult{
		set{ m_iResultScoreMult=value;
		}
	}

	public int ResultDiamondMult{
		set{ m_iResultDiamondMult=value;
		}
	}

	public bool IsHasHelper{
		get{ 
			return m_bChangeCharacter;
		}
		set{ 
			m_bChangeCharacter=value;
		}
	}

	public bool IsDoubleLife{
		get{ 
			return m_bLifeAgain;
		}
		set{ 
			m_bLifeAgain=value;
		}
	}

	public float PropRateAdd{
		get{ 
			return m_fMorePropRate;
		}
			set{ 
			m_fMorePropRate=value;
		}
	}

	public bool IsDoubleJump{
		get{ 
			return m_bDoubleJump;
		}
		set{ 
			m_bDoubleJump=value;
		}
	}
		
	//完整速度处理
	public float MoveSpeed{
		get{ 
			return m_fMoveSpeed*m_fSpeedUp;
		}
		set{ 
			m_fMoveSpeed=value;
		}
	}
	
	//滑降速度
	public float MoveSpeedSoft{
		get{ 
			return m_fMoveSpeedSoft;
		}
	}
	

	//返回经过的时间
	public float PassTime{
		get{ 
			// For example, distance 300 with a starting speed of 30 gives 10 * 300 / 30 = 100
			// seconds.
			return 10.0f*Distance*m_fOneByMoveSpeed; //距离10m代表正常速度下一秒经过的距离
		}
	}
		
	//返回经过的路程
	public float Distance {
		get { 
			return this.m_fDistance; }
	}

	public int ResultScore{
		get{ 
			// Adds the character's and pet's score rates to 1, scales the current score, then
			// applies the result multiplier. For example, score 1000 with rates 0.1 and 0.2 and
			// multiplier 2 gives 2600.
			return (int)((GetCurrScore()*(1+(m_Character!=null?m_Character.AddScoreRate:0)+(m_Pet!=null?m_Pet.AddScoreRate:0)))*m_iResultScoreMult);
		}
	}

	public int StarCount {
		get { 
			return m_iStarCount; }
	}
	
	public int DiamondCount {
		get { 
			return m_iDiamondCount; }
	}
	
	public int BreakPower {
		get { 
			return m_iBreakPower; }
	}

	public int BreakTrapCount{
		get{ 
			return m_iBreakTrapCount;}
	}

	//无敌剩余时间大于0时处于无敌状态
	public bool Invincible {
		get {
			return m_fInvincibleSpendTime>0f; }
	}
	
	public bool SlideBreakable {
		get {
			return m_bSlideBreak; }
	}

	public bool IsRecordBreaking{
		get{ 
			return m_bRecordBreaking;
		}
	}

	public bool Magneticable{
		get{ 
			return m_bMagnetic;
		}
	}

	//--------------------------ide--------------------------------
	// Use this for initialization
	void Start () {
			
		// The lists are created here, before sorting, so the Game*Func methods depend on Start
		// having run.
		m_lstStartProp = new List<IFunctionProp> ();
		m_lstDieProp = new List<IFunctionProp> ();
		m_lstOverProp = new List<IFunctionProp> ();

		//-------------------------开始使用道具--------------------------
		m_Character = UserProperty.getInstance ().CurCharacter;
		m_Pet = UserProperty.getInstance ().CurPet;
		m_arrProps=UserProperty.getInstance().AllMoneyProps;
		if (m_arrProps!=null) {
			// Props whose UseType is not one of the three listed cases go into no list.
			for(int i=0;i!=m_arrProps.Length;i++){
				PropTimingType ptt=m_arrProps[i].UseType;
				switch(ptt){
				case PropTimingType.GAME_READY: m_lstStartProp.Add(m_arrProps[i]);break;
				case PropTimingType.GAME_DIE: m_lstDieProp.Add(m_arrProps[i]);break;
				case PropTimingType.GAME_OVER: m_lstOverProp.Add(m_arrProps[i]);break;
				}
			}
			
		}
		//--------------------------------------------------------------
		m_fOneByMoveSpeed=1.0f/m_fMoveSpeed;
	}	
	
	/// <summary>
	/// Character and pet props fire on every call; the start list fires only once because it is
	/// cleared afterwards.
	/// </summary>
	public void GameStartFunc(){
		if (m_Character != null) {
			m_Character.PropFunc ();
		}
		if (m_Pet != null) {
			m_Pet.PropFunc();
		}
		foreach(IFunctionProp prop in m_lstStartProp){
			prop.PropFunc();
		}
		this.m_lstStartProp.Clear ();
		LevelCounter++;
	}

	public void GameDieFunc(){
		this.m_fSpeedUp=1;  //死亡时取消加速

		foreach(IFunctionProp prop in m_lstDieProp){
			prop.PropFunc();
		}
		this.m_lstDieProp.Clear ();
	}

	/// <summary>
	/// Order matters here. Game-over props run first, then stars and diamonds are scaled, and
	/// ResultScore is read after that, so the saved best score includes the scaled stars. For
	/// example, 50 stars with a 0.2 character rate, no pet and multiplier 1 become 60.
	/// </summary>
	public void GameOverFunc(){
		foreach(IFunctionProp prop in m_lstOverProp){
			prop.PropFunc();
		}
		this.m_lstOverProp.Clear ();
		//----------------获取此次游戏星星结果----------------------
		m_iStarCount = (int)(m_iStarCount * (1 + (m_Character != null ? m_Character.AddStarRate : 0) + (m_Pet != null ? m_Pet.AddStarRate : 0)) * m_iResultStarMult);
		//----------------获取此次游戏钻石结果----------------------
		m_iDiamondCount*=m_iResultDiamondMult;
		//更新最高分
		if (ResultScore > UserProperty.getInstance().MaxScore) {
			UserProperty.getInstance().MaxScore=ResultScore;
			m_bRecordBreaking=true;
		}
		//清空背包道具
		int[] arrProps=UserProperty.getInstance().BagPorps;
		for (int i = 0; i!=arrProps.Length; i++) {
			// Every bag slot is overwritten with -1 before consumed props are cleared and the user
			// data is written out.
			arrProps [i] = -1;
		}
		UserProperty.getInstance ().ClearConsumeProps ();
		//--------------------------------------------------
		GameXmlReader.getInstance ().updateUserProperty (UserProperty.getInstance ());
	}

	//记录通过某关卡的时间
	public float LevelPassTime{
		get{
			return m_fLevelPassTime;
		}
		set{ m_fLevelPassTime=value;
		}
	}

	//切换场景时，重新设置当前所用的时间
	public void ChangeSceneFunc(){
			m_fLevelPassTime=0;
	}

	//得到当前积分
	public int GetCurrScore(){
		// The distance is truncated before the multiply. For example, 20 stars, 3 traps and
		// distance 100.7 give 200 + 90 + 1500 = 1790.
		return m_iStarCount*10+m_iBreakTrapCount*TrapScoreWeight+(int)m_fDistance*15;//障碍物权重30，星星权重10，距离权重15
	}
	
	//增加星星
	public void AddStar (){
		m_iStarCount+=m_fStarIncreateCount;
	}
	
	//增加障碍物
	public void AddTrapBreakCount (){
		m_iBreakTrapCount+=1;
	}

	//路程增加
	public void DistanceUpdate ()
	{
		// At MoveSpeed 30 this adds 3 distance units per second.
		m_fDistance += this.MoveSpeed*0.1f* Time.deltaTime;
	}
	
	//速度处理 
	public void SpeedUpdate(){
		//滑降处理
		m_fMoveSpeedSoft=Mathf.Lerp(m_fMoveSpeedSoft,MoveSpeed,1.0f*Time.deltaTime);
		// Three exclusive modes run here. Slowing drains the base speed by 60 per second to 0.
		// Recovering raises it by 20 per second up to 30. Otherwise the periodic 10% boost
		// applies.
		if (m_bSlowing) {
			if(this.m_fMoveSpeed>0f){
				PlayerManager.m_csPlayerProperty.m_fMoveSpeed-=60f*Time.deltaTime;
			}else if(this.m_fMoveSpeed<=0){
				PlayerManager.m_csPlayerProperty.m_fMoveSpeed=0;
				m_bSlowing=false;
			}
		} else if(m_bRecovering) {
			if(this.m_fMoveSpeed<30f){
				PlayerManager.m_csPlayerProperty.m_fMoveSpeed+=20f*Time.deltaTime;
			}else{
				PlayerManager.m_csPlayerProperty.m_fMoveSpeed=30;
				m_bRecovering=false;
			}
		}else{
			m_fSpeedUpTimer+=Time.deltaTime;
			if(m_fSpeedUpTimer>=m_fSpeedUpTime){
				m_fSpeedUpTimer=0;
				m_fMoveSpeed*=1.1f;	
				m_fMoveSpeed=Mathf.Min(m_fMoveSpeed,m_fMaxSpeed);
			}
		}
	}



	//累计关卡时间
	private void LevelTimeUpdate(){
		m_fLevelPassTime += Time.deltaTime;
	}
	
	//.........................每帧更新......................
	public void FunUpdate(){
		//增加距离
		DistanceUpdate();
		//增加推进速度
		SpeedUpdate();
		//增加经历时间
		LevelTimeUpdate();	
		//修改定时间属性定时器
		PropertyTimeUpdate ();

	}
	
	/// <summary> 修改定时记时器
	/// </summary>
	private void PropertyTimeUpdate(){
		this.InvincibleTimer ();
		this.SpeedUpTimer ();
		this.DoubleStarTimer ();
		this.PowerUpTimer ();
		this.SlideBreakTimer ();
		this.MagneticTimer ();
	}
	
	
	//...........................道具变化....................
	//获取无敌效果
	public void SetInvincible(float sec){
		// InvincibleTimer counts this down and turns the effect off; revive uses 1 second.
		m_fInvincibleSpendTime=sec;
		PlayerManager.m_csPlayerCtrl.EffectCtrl.InvincibleEffect (true);
	}
	
	//设置破坏障碍力量
	public void SetBreakPower(int power,float sec){
		m_fPowerUpSpendTime=sec;
		m_iBreakPower=power;
	}
	
	//设置双倍星星
	public void SetDoubleStar(float sec){
		m_fStarIncreateSpendTime=sec;
		m_fStarIncreateCount=2;
		PlayerManager.m_csPlayerCtrl.EffectCtrl.DoubleStarEffect (true);
	}
	
	//获取加速减速，此时速度的真实值要通过公式转换
	public void SetSpeedUp(float mult,float  sec){
		m_fSpeedUpSpendTime=sec;
		m_fSpeedUp=mult;
		PlayerManager.m_csPlayerCtrl.EffectCtrl.SpeedUpEffect (true);
	}
	
	//设置破坏其他道具能力
	public void SetSlideBreak(float sec){
		m_fSlideSpendTime=sec;
		m_bSlideBreak=true;
	}
	
	//磁性
	public void SetMagnetic(float sec){
		m_fMagneticTime=sec;
		m_fMagneticTimer=0;
		m_bMagnetic=true;
		PlayerManager.m_csPlayerCtrl.EffectCtrl.MagenticEffect (true);
	}

	//人物被攻击，速度变为0
	public void SetSlowlyDown(){
		m_bSlowing = true;
		this.m_fSpeedUp = 1;
	}

	//复活后速度恢复设置
	public void SetSpeedRecovery(){
		// With the base already at 30, the recovering branch in SpeedUpdate finishes on its first
		// pass once slowing has ended.
		m_fMoveSpeed = 30;
		m_bRecovering = true;
		this.m_fSpeedUp = 1;
	}
	
	////////////////////// 各个道具时间处理/////////////////////////
	////////////////////// 超过后，道具设置为初始值////////////////
	
	private void SpeedUpTimer(){
		// This counts down while the value is 0 or more. The first frame below zero falls in (-1,
		// 0), so the reset runs once, and subtracting 10 pushes the value below -1 so later frames
		// return. For example, 0.01 minus a deltaTime of 0.02 gives -0.01, and the next frame
		// resets and stores -10.01. Because fields start at 0, each timer also runs its reset once
		// at the start.
		if(m_fSpeedUpSpendTime>=0f){
			m_fSpeedUpSpendTime-=Time.deltaTime;
			return;
		}
		if(m_fSpeedUpSpendTime<-1f )return;
		m_fSpeedUpSpendTime-=10;
		m_fSpeedUp=1;
		PlayerManager.m_csPlayerCtrl.EffectCtrl.SpeedUpEffect (false);
	}
	
	private void DoubleStarTimer(){
		if(m_fStarIncreateSpendTime>=0f){
			m_fStarIncreateSpendTime-=Time.deltaTime;
			return;
		}
		if(m_fStarIncreateSpendTime<-1f )return;
		m_fStarIncreateCount=1;
		m_fStarIncreateSpendTime-=10;
		PlayerManager.m_csPlayerCtrl.EffectCtrl.DoubleStarEffect (false);
	}
	
	private void PowerUpTimer(){
		if(m_fPowerUpSpendTime>=0f){
			m_fPowerUpSpendTime-=Time.deltaTime;
			return;
		}
		if(m_fPowerUpSpendTime<-1f )return;
		m_fPowerUpSpendTime-=10;
		m_iBreakPower=1;
	}
	
	private void InvincibleTimer(){
		if(m_fInvincibleSpendTime>=0f){
			m_fInvincibleSpendTime-=Time.deltaTime;
			return;
		}
		if(m_fInvincibleSpendTime<-1f )return;
		m_fInvincibleSpendTime-=10;
		PlayerManager.m_csPlayerCtrl.EffectCtrl.InvincibleEffect (false);
	}
	
	private void SlideBreakTimer(){
		if(m_fSlideSpendTime>=0f){
			m_fSlideSpendTime-=Time.deltaTime;
			return;
		}
		if(m_fSlideSpendTime<-1f )return;
		m_fSlideSpendTime-=10;
		m_bSlideBreak=false;
	}
	
	private void MagneticTimer(){
		// Counts up instead of down; SetMagnetic restarts it from 0 with a new duration.
		if (m_bMagnetic) {
			m_fMagneticTimer+=Time.deltaTime;
			if(m_fMagneticTimer>=m_fMagneticTime){
				m_fMagneticTimer=0;
				m_bMagnetic=false;
				PlayerManager.m_csPlayerCtrl.EffectCtrl.MagenticEffect (false);
				return;
			}
		}
	}

}
