/*
 * Shared base for road obstacles. Each frame it slides the obstacle left at the player's current
 * speed and watches the player's invincibility, breaking nearby obstacles whenever it flips.
 * Subclasses must call Init before their first Update and set a break counter in ReSetState. In
 * TrapBreaking they subtract the given power and break once the counter reaches zero or below.
 * SetDisappear runs a one-shot coroutine that later calls their Disappear.
 */
using UnityEngine;
using System.Collections;

public abstract class TrapBase : MonoBehaviour {

    /// <summary>禁用时的碎裂度值</summary>
    public const int DISABLE_BREAKING = 1000;

    
    /// <summary>碎裂计数器，降为0时碎裂操作被激活</summary>
    public int m_iBreakCount = DISABLE_BREAKING;

    /// <summary>障碍物种类</summary>
    public TrapTypeID m_iTrapID;

    /// <summary>自身Transform</summary>
    protected Transform m_thisTrans;

    /// <summary>消失计时器标记</summary>
    protected bool m_bDisappearTimer = false;

    /// <summary>碎裂状态标记</summary>
    protected bool m_bBreaking = false;

    /// <summary>碎裂音效</summary>
    public string str_SoundPath;
    /// <summary>音效组件</summary>
    protected SoundPlayer m_snd;

    /// <summary>记录上一次检查时玩家的无敌状态</summary>
    private bool m_bOldInvincible;

    /// <summary>
    /// 碎裂操作函数
    /// </summary>
    /// <param name="breakpower">
    /// 根据障碍物体型来制定
    /// </param>
    public abstract void TrapBreaking(int breakpower);

    /// <summary>
    /// 回复碎裂之前的状态，如拉伸之类
    /// </summary>
    public abstract void ReSetState();

    /// <summary>关闭被碎裂的物体</summary>
    protected abstract void Disappear();
 
    /// <summary>
    /// 设置计时消失，遮挡视线时使用较好
    /// </summary>
    /// <param name="t">延迟的秒数，0代表立即消失</param>
    protected void SetDisappear(float t = 0)  // 设置计时消失
    {
        // A pending timer wins: calls made while one is running are ignored, so the first delay
        // stands.
        if (m_bDisappearTimer)
            return;
        m_bDisappearTimer = true;
        StartCoroutine(DisapperTimer(t));
    }

    /// <summary>
    /// 当碎裂这个方法被激活时，有必须要执行的操作在这里
    /// </summary>
    protected void Init()
    {
        m_thisTrans = transform;
        // Needs a scene object named snd_GameFX that carries a SoundPlayer, and PlayerManager must
        // already be set up.
        m_snd = GameObject.Find("snd_GameFX").GetComponent<SoundPlayer>();

        m_bOldInvincible = PlayerManager.m_csPlayerProperty.Invincible;

    }

    protected virtual void Update()
    {
        // Speed is MoveSpeed while the player is dead and MoveSpeedSoft otherwise. For example, a
        // speed of 10 moves the trap 0.1 units left in a 0.01 s frame.
        float playerMoveSpeed = PlayerManager.m_csPlayerCtrl.IsDead ? PlayerManager.m_csPlayerProperty.MoveSpeed : PlayerManager.m_csPlayerProperty.MoveSpeedSoft;
        Vector3 v3 = m_thisTrans.position;
        v3.x -= playerMoveSpeed* Time.deltaTime;
        m_thisTrans.position = v3;

        InvincibleCheckUpdate();
    }

    /// <summary>放置时记录玩家此刻的无敌状态</summary>
    public void RecordInvincible()
    {
        m_bOldInvincible = PlayerManager.m_csPlayerProperty.Invincible;
    }

    void InvincibleCheckUpdate()
    {
        //玩家无敌状态检查
        if (m_bOldInvincible != PlayerManager.m_csPlayerProperty.Invincible)
        {
            m_bOldInvincible = PlayerManager.m_csPlayerProperty.Invincible;
            
            //如果障碍物在玩家面前就碎掉它
            if (m_thisTrans.position.x < 200)
                TrapBreaking(2000);
        }
    }

    protected IEnumerator DisapperTimer(float t)
    {
        yield return new WaitForSeconds(t); 
        {
            m_bDisappearTimer = false;
            Disappear();
            StopCoroutine(DisapperTimer(t));
        }
    }
}
