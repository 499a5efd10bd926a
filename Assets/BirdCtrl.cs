/*
 * Drives a helper bird as a state machine over the static m_AIState. Leave waits until the level
 * has run 90 seconds. Sumon then flies to the player, and LiftOff carries the player while a
 * screen fade hides the road. FlyHeight lets the pointer steer for 15 seconds, then Descent fades
 * back and restores the ground before Leave again. Sprint is a separate 15-second flight started
 * from BeginSprint. Update runs one exec_ step per frame while the player is alive, and each
 * enter_ step rewrites the m_bes offsets that ctrlByBES steers toward; the static accessors reach
 * the instance Awake stores, so Awake must run first.
 */
using UnityEngine;

public class BirdCtrl : MonoBehaviour
{
    /// <summary>
    /// Shared by every instance and read by CurState; Awake resets it to Bird_Leave.
    /// </summary>
    public static BirdEventType m_AIState = BirdEventType.Bird_Leave;

    public GameObject mesh_SusanBird;
    public GameObject mesh_IdeaMore;
    public GameObject mesh_Prince;
    public GameObject mesh_SnowWhite;

    /// <summary>
    /// Chosen in init from the player's current character id and left null for any id not matched
    /// there.
    /// </summary>
    private GameObject mesh_BirdCharacter = null;

    //自己
    private BirdEventStruct m_bes = new BirdEventStruct();
    //目标
    private Transform m_transTarget;
    //目标
    private PlayerCtrl m_csPlayerCtrl;
    //目标mesh对象便于改变透明度
    public GameObject mesh_Susan;

    /// <summary>
    /// Screen fade whose enabled flag and value drive LiftOff and Descent: those states wait for it
    /// to disable itself and swap scenery near its end.
    /// </summary>
    public TweenAlpha cs_TweenAlphaScreen;

    private Transform m_thisTrans;

    //飞行开始x轴坐标
    private Vector3 m_vSafePoint;

    //掉进控制发生区域飞行开始x轴坐标
    private Vector3 m_vFlyPos = new Vector3(-25.9f, 15f, 1000f);
    /// <summary>
    /// Seconds spent in FlyHeight, compared against m_fCtrlFlyTime (15) and reset to zero on
    /// handing over to Descent.
    /// </summary>
    private float m_fCtrlFlyTimer = 0f;
    private float m_fCtrlFlyTime = 15f;

    //直接冲刺飞行开始x轴坐标
    private Vector3 m_vSprintFlyPos = new Vector3(-25.9f, 15f, 0f);
    /// <summary>
    /// Counts up from zero each frame in Sprint; at 15 seconds exit_Sprint and enter_Leave run.
    /// </summary>
    private float m_fSprintTimer = 0f;
    private float m_fSprintTime = 15f;

    //是否在游戏中
    public static bool m_bInGame = false;
    //本身实例对象便于赋值
    static private GameObject m_thisObject = null;

    public Renderer render_Background;
    public Material mtrl_Ground;
    public Material mtrl_Sky;
    public GameObject go_Background;

    //是否已经初始化(主要用于BirdCtrl.BeginSprint())
    private bool m_bHasInit = false;
    //黑屏时是否已消失过景物
    private bool m_bDisapearLand = false;
    //用于保存游戏场景坐标
    private Vector3 m_vScenePos;

    public GameObject fx_Bird;

    //创造对象时通过此函数给对象赋值
    static public GameObject GetObject()
    {
        // Starts Sumon on the stored instance before returning it, so the caller gets a bird
        // already flying toward the player.
        m_thisObject.GetComponent<BirdCtrl>().enter_Sumon();
        return m_thisObject;
    }

    /// <summary>
    /// Moves the bird to (-100, 100, -100) and clears m_bInGame, but leaves m_AIState unchanged.
    /// </summary>
    static public void RemoveObject() { m_bInGame = false; m_thisObject.transform.position = new Vector3(-100, 100, - 100); }
    
    static public BirdEventType CurState() { return m_AIState; }

    /// <summary>
    /// Can run before Start; enter_Sprint calls init itself in that case, and Start then skips
    /// enter_Leave because the state is already Bird_Sprint.
    /// </summary>
    static public void BeginSprint()
    {
        m_thisObject.GetComponent<BirdCtrl>().enter_Sprint();
    }

     void Awake()
    {
        m_bInGame = false;
        m_AIState = BirdEventType.Bird_Leave;
        // The static accessors use this reference, so only the most recently awakened bird is
        // reachable through them.
        m_thisObject = gameObject;
        m_thisTrans = transform;
    }

    void Start()
    {
        // enter_Sprint may already have run init, so the flag keeps it to once.
        if (!m_bHasInit)
        {
            m_bHasInit = true;
            init();
        }
        // Keeps a sprint started before Start from being overwritten by the Leave state.
        if (m_AIState != BirdEventType.Bird_Sprint)
        {
            enter_Leave();
        }
    }

    void init()
    {
        // The target is the player's own transform, so every later write to m_transTarget.position
        // moves the player.
        m_transTarget = PlayerManager.m_csPlayerCtrl.transform;
        m_csPlayerCtrl = PlayerManager.m_csPlayerCtrl;
        mesh_Susan = PlayerManager.m_csPlayerCtrl.EffectCtrl.go_MeshSusan;
        UserProperty user = UserProperty.getInstance();
        EPropCharacter chaId = user.CurCharacterID;
        if (chaId == EPropCharacter.Susan)
        {
            mesh_BirdCharacter = mesh_SusanBird;
        }
        else if (chaId == EPropCharacter.IdeaMore)
        {
            mesh_BirdCharacter = mesh_IdeaMore;
        }
        else if (chaId == EPropCharacter.SnowWhite)
        {
            mesh_BirdCharacter = mesh_SnowWhite;
        }
        // Same point as m_vSprintFlyPos; enter_Leave puts both the player and the bird here.
        m_vSafePoint = new Vector3(-25.9f, 15f, 0f);
    }
    /// <summary>
    /// 用于游戏中切换关卡
    /// </summary>
    public void SceneChange()
    {
        // Reads the state through BirdEvent.CurState; states other than these two are left alone.
        BirdEventType state = BirdEvent.CurState();
        if (state == BirdEventType.Bird_LiftOff)
        {
            //上升过程中切换关卡直接开始飞
            enter_FlyHeight();
        }
        else if (state == BirdEventType.Bird_FlyHight)
        {
            //飞行过程中切换关卡直接离开
            enter_Leave();
        }
    }

	void Update()
    {
        // No state advances while the player is dead, timers included.
        if (!m_csPlayerCtrl.IsDead)
        {
            stateUpdate();
        }
	}

    //状态更新
    void stateUpdate()
    {
        //测试代码
        if (Input.GetKeyDown(KeyCode.F))
        {
            enter_Sumon();
        }
        if (Input.GetKeyDown(KeyCode.V))
        {
            enter_Descent();
        }

        if (m_AIState == BirdEventType.Bird_Sumon)
        {
            exec_Sumon();
        }
        else if (m_AIState == BirdEventType.Bird_LiftOff)
        {
            exec_LiftOff();
        }
        else if (m_AIState == BirdEventType.Bird_FlyHight)
        {
            exec_FlyHeight();
        }
        else if (m_AIState == BirdEventType.Bird_Descent)
        {
            exec_Descent();
        }
        else if (m_AIState == BirdEventType.Bird_Leave)
        {
            exec_Leave();
        }
        else if (m_AIState == BirdEventType.Bird_Sprint)
        {
            exec_Sprint();
        }
    }

    //接近玩家
    void enter_Sumon()
    {
        m_bInGame = true;
        m_AIState = BirdEventType.Bird_Sumon;
        m_bes.m_fOffectX = 0f;
        m_bes.m_fOffectY = 2f;
        m_bes.m_fMaxHight = 20f;
        m_bes.m_fMinHight = 5f;
    }
    void exec_Sumon()
    {
        //如果锚点与玩家距离小于3进入上升过程
        if (Vector3.Distance(m_thisTrans.position, m_transTarget.position) < 3f)
        {
            enter_LiftOff();
            return;
        }
        // Steers toward the player with offset (0, 2) without dragging the player along.
        ctrlByBES(false);
    }

    //将玩家托起
    void enter_LiftOff()
    {
        m_AIState = BirdEventType.Bird_LiftOff;
        // Aims 60 right and 50 above the player; exec_LiftOff passes true to ctrlByBES, so the
        // player is carried with the bird.
        m_bes.m_fOffectX = 60f;
        m_bes.m_fOffectY = 50f;
        m_bes.m_fMaxHight = 50f;
        m_bes.m_fMinHight = 5f;
        //只会在右上方向，右方向
        //bird透明度变化启动
        
        mesh_BirdCharacter.SetActive(true);
        mesh_Susan.SetActive(false);

        // Restarts the fade from its first value; exec_LiftOff polls its value and enabled flag.
        cs_TweenAlphaScreen.enabled = true;
        cs_TweenAlphaScreen.ResetToBeginning();
    }
    void exec_LiftOff()
    {
        //当前透明度变化已经完成
        if (!cs_TweenAlphaScreen.enabled)
        {
            // If the fade ends before a value of 0.975 or more is seen, the road is never hidden
            // and m_bDisapearLand stays false, so Descent skips restoring it.
            enter_FlyHeight();
            return;
        }
        else
        {
            // The flag hides the road once per flight; Descent clears it when it shows the road
            // again.
            if( !m_bDisapearLand && cs_TweenAlphaScreen.value >= 0.975f)
            {
                m_bDisapearLand = true;
                unshowRoad();
                render_Background.material = mtrl_Sky;
                enter_FlyHeight();
                return;
            }
        }
        ctrlByBES(true);
    }

    //盘旋状态
    void enter_FlyHeight()
    {
        m_AIState = BirdEventType.Bird_FlyHight;

        PlayerManager.m_csPlayerProperty.SetSpeedUp(3f, m_fCtrlFlyTime);
        PlayerManager.m_csPlayerProperty.SetInvincible(m_fCtrlFlyTime);

        StarEvent.SetStarEvent(StarEventType.Star_Sky, -1);

        PlayerManager.m_csPlayerProperty.SetSpeedUp(2f, m_fCtrlFlyTime);

        // Jumps the bird to (-25.9, 15, 1000) and puts the player on it; unshowRoad has moved the
        // camera to z 958.8 to match.
        m_thisTrans.position = m_vFlyPos;

        m_transTarget.position = m_thisTrans.position;
        
        // ctrlByPlayer clamps the flight height to m_fMinHight..m_fMaxHight, here 1 to 25.
        m_bes.m_fOffectX = 60f;
        m_bes.m_fOffectY = -10f;
        m_bes.m_fMaxHight = 25f;
        m_bes.m_fMinHight = 1f;
    }
    void exec_FlyHeight()
    {
        //玩家可控制飞翔高度
        if (m_fCtrlFlyTimer >= m_fCtrlFlyTime)
        {
            // Reset before Descent so the next flight gets the full 15 seconds.
            m_fCtrlFlyTimer = 0f;
            enter_Descent();
            return;
        }
        m_fCtrlFlyTimer += Time.deltaTime;

        ctrlByPlayer();
    }

    //下降状态
    void enter_Descent()
    {
        m_AIState = BirdEventType.Bird_Descent;


        StarEvent.SetStarEvent(StarEventType.Star_Normal, -1);

        // Aims 80 right and 80 below the player, whose y exec_Descent pins at 15, so the bird
        // sinks toward y -65.
        m_bes.m_fOffectX = 80f;
        m_bes.m_fOffectY = -80f;
        m_bes.m_fMaxHight = 20f;
        m_bes.m_fMinHight = 5f;

        cs_TweenAlphaScreen.enabled = true;
        cs_TweenAlphaScreen.ResetToBeginning();
    }
    void exec_Descent()
    {
        //当前透明度变化已经完成
        //普通结束
        if (!cs_TweenAlphaScreen.enabled)
        {
            enter_Leave();
            return;
        }
        else
        { 
            // Shows the road only if LiftOff hid it, once the fade reaches 0.95.
            if(m_bDisapearLand && cs_TweenAlphaScreen.value >= 0.95f)
            {
                m_bDisapearLand = false;
                showRoad();
                render_Background.material = mtrl_Ground;
            }
        }
        // Holds the player at height 15 while the bird sinks; the player is not dragged here.
        Vector3 posT = m_transTarget.position;
        posT.y = 15f;
        m_transTarget.position = posT;

        ctrlByBES(false);
    }

    //离开状态，也是发生状态
    void enter_Leave()
    {
        m_AIState = BirdEventType.Bird_Leave;
        // Every entry to Leave, including the one from Start, calls ChangeSceneFunc and grants 8
        // seconds of invincibility.
        PlayerManager.m_csPlayerProperty.ChangeSceneFunc();
        PlayerManager.m_csPlayerProperty.SetInvincible(8f);
        

        // Moves the player to the safe point and the bird onto the player; ctrlByBES then drifts
        // the bird 30 left and 50 up.
        m_transTarget.position = m_vSafePoint;
        
        m_thisTrans.position = m_transTarget.position;

        m_bes.m_fOffectX = -30f;
        m_bes.m_fOffectY = 50f;
        m_bes.m_fMaxHight = 20f;
        m_bes.m_fMinHight = 5f;

        //将原先mesh替换回
        mesh_BirdCharacter.SetActive(false);
        mesh_Susan.SetActive(true);
    }
    void exit_Leave(){ m_bInGame = false; }
    void exec_Leave()
    {
        //当玩家飞行时间超过90s后重新开始盘旋，在bird外level发生
        if (PlayerManager.m_csPlayerProperty.LevelPassTime > 90f)
        {
            exit_Leave();
            enter_Sumon();
            return;
        }
        ctrlByBES(false);
    }
    //冲刺状态
    void enter_Sprint()
    {
        if (!m_bHasInit)
        {
            m_bHasInit = true;
            init();
        }
        m_AIState = BirdEventType.Bird_Sprint;
        // Puts the player into fly mode; exit_Sprint undoes it.
        m_csPlayerCtrl.enter_Fly();
        m_fSprintTimer = 0f;
        PlayerManager.m_csPlayerProperty.SetInvincible(m_fSprintTime);
        PlayerManager.m_csPlayerProperty.SetMagnetic(m_fSprintTime);
        // The speed boost ends one second before the 15-second sprint does.
        PlayerManager.m_csPlayerProperty.SetSpeedUp(3.5f, m_fSprintTime - 1);

        m_thisTrans.position = m_vSprintFlyPos;

        m_transTarget.position = m_thisTrans.position;

        mesh_BirdCharacter.SetActive(true);
        mesh_Susan.SetActive(false);
    }
    void exit_Sprint() 
    { 
        m_csPlayerCtrl.exit_Fly();
        m_fSprintTimer = 0f;
        mesh_BirdCharacter.SetActive(false);
        mesh_Susan.SetActive(true);
    }
    void exec_Sprint()
    {
        m_fSprintTimer += Time.deltaTime;
        if (m_fSprintTimer >= m_fSprintTime)
        {
            exit_Sprint();
            enter_Leave();
            return;
        }
        // The bird does not move during Sprint; the player is held on its position each frame.
        m_transTarget.position = m_thisTrans.position;
    }

    /// <summary>
    /// 由m_bes参数控制移动
    /// </summary>
    /// <param name="isTargetRide">target是否跟随</param>
    void ctrlByBES(bool isTargetRide = false)
    {
        // Aim is target plus offset: a player at (0, 0) with offsets (60, 50) gives (60, 50).
        Vector3 vSumon = m_transTarget.position;
        vSumon.x += m_bes.m_fOffectX;
        vSumon.y += m_bes.m_fOffectY;
        // SmoothStep with t 0.1 yields a weight of 0.028, so each frame covers 2.8% of the
        // remaining gap, a per-frame rate rather than a per-second one.
        float fPosX = Mathf.SmoothStep(m_thisTrans.position.x, vSumon.x, 0.1f);
        float fPosY = Mathf.SmoothStep(m_thisTrans.position.y, vSumon.y, 0.1f);
        // z is taken straight from the target, so the bird always shares the player's depth.
        m_thisTrans.position = new Vector3(fPosX, fPosY, vSumon.z);
        if (isTargetRide)
        {
            m_transTarget.position = m_thisTrans.position;
        }
    }

    /// <summary>
    /// 由玩家控制
    /// </summary>
    void ctrlByPlayer()
    {
        // Depth 41.2 equals the gap from the sky camera z 958.8 to the fly plane z 1000, so the
        // pointer maps onto the bird's plane.
        Vector3 vec = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 41.2f));
        vec.x = m_vFlyPos.x;
        vec.y = Mathf.Clamp(vec.y, m_bes.m_fMinHight, m_bes.m_fMaxHight);
        vec.z = m_vFlyPos.z;
        // Weight 10 times deltaTime is about 0.17 at 60 frames per second and clamps to 1 at frame
        // times of 0.1 second or more.
        m_thisTrans.position = Vector3.Lerp(m_thisTrans.position, vec, 10f * Time.deltaTime);

        m_transTarget.position = m_thisTrans.position;
    }

    void showRoad()
    {
        updateScene(false);
        // Switches road and view to their queued next types while the screen is dark.
        RoadManager.m_csRoadSencePerfans.SetRoadSence(RoadManager.m_csRoadSencePerfans.NextSceneType);
        ViewManager viewManger = ViewManager.GetInstance();
        if (viewManger)
        {
            viewManger.ChangeType(viewManger.NextView);
        }

        fx_Bird.SetActive(false);
    }

    void unshowRoad() { updateScene(true); fx_Bird.SetActive(true); }

    void updateScene(bool isSky = false)
    {
        // Sky positions sit 1000 further along z than ground ones, for the camera (-41.2 to 958.8)
        // and for the background (197 to 1197).
        Vector3 posCamera = Camera.main.transform.position;
        Vector3 posBG = go_Background.transform.position;
        if (isSky)
        {
            //和关卡有关只针对classic的长度进行更改
            posCamera.z = 958.8f;
            posBG.z = 1197f;
        }
        else
        {
            posCamera.z = -41.2f;
            posBG.z = 197f;
        }
        Camera.main.transform.position = posCamera;
        go_Background.transform.position = posBG;
    }
}
