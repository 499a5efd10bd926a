/*
 * Dead-tree obstacle that breaks on one hit of any positive power. It turns off its first two
 * colliders and plays Break. It then deactivates at once when the player can slide-break, or after
 * one second otherwise.
 */
using UnityEngine;

/// <summary>
/// 枯木障碍的属性
/// 挂在枯木本体碰撞体上
/// </summary>
public class TrapTreeBlight : TrapBase {

    /// <summary>动画状态机组件</summary>
    public Animator m_ani;
    Collider[] m_arrCollider;

    // Use this for initialization
    void Awake()
    {
        Init();
        m_iTrapID = TrapTypeID.TreeBlight;
        // Requires at least two Collider components on this object, since indices 0 and 1 are
        // toggled directly.
        m_arrCollider = GetComponents<Collider>();
        ReSetState();
    }

    /// <summary>
    /// 枯木碎裂操作
    /// </summary>
    /// <param name="breakpower">使用滑铲时传1000，其他情况传1</param>
    public override void TrapBreaking(int breakpower)
    {
        if (m_bBreaking)
            return;
        m_iBreakCount -= breakpower;
        m_snd.play("Sound/Trap/TRAP_TreeBlight");
        if (m_iBreakCount <= 0)
        {
            PlayerManager.m_csPlayerProperty.AddTrapBreakCount();
            m_bBreaking = true;
            CloseBigerCollider();
            m_ani.Play("Break");

            // SetDisappear(1) ends in Disappear, which deactivates the object, so both branches
            // end hidden, one of them immediately.
            if (!PlayerManager.m_csPlayerProperty.SlideBreakable)
                SetDisappear(1);
            else
                gameObject.SetActive(false);

            RoadManager.m_csRoadPerfabs.CreateBubble(transform);
        }
    }
    public override void ReSetState()
    {
        m_iBreakCount = 1;
        m_ani.Play("Stay");
        m_bBreaking = false;

        m_arrCollider[0].enabled = true;
        m_arrCollider[1].enabled = true;
    }

    protected override void Disappear()
    {
        gameObject.SetActive(false);
    }


    private void CloseBigerCollider()
    {
        m_arrCollider[0].enabled = false;
        m_arrCollider[1].enabled = false;
    }
}
