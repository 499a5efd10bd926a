/*
 * Gravel-pile obstacle that breaks on one hit of any positive power. It counts the break, plays
 * its sound unless one is already playing, disables its collider and plays Break. Every child mesh
 * renderer is hidden half a second later.
 */
using UnityEngine;


/// <summary>
/// 砂石堆的属性。
/// 脚本挂在砂石堆碰撞体上
/// </summary>
public class TrapRiprap : TrapBase {

    /// <summary>动画状态机组件</summary>
    public Animator m_ani;
    /// <summary>包含该障碍物网格的父对象</summary>
    public GameObject m_parentMesh;
    /// <summary>父对象下所有子对象网格数组</summary>
    public MeshRenderer[] m_arrMeshRenderers;
    Collider m_collider;
    

	// Use this for initialization
	void Awake () 
    {
        Init();
        m_iTrapID = TrapTypeID.Riprap;
        // Renderers are gathered only once here, so meshes added under m_parentMesh later are
        // neither hidden nor restored.
        m_arrMeshRenderers = m_parentMesh.GetComponentsInChildren<MeshRenderer>();
        
        m_collider = GetComponent<Collider>();

        ReSetState();
	}

    /// <summary>
    /// 砂石堆碎裂操作
    /// </summary>
    /// <param name="breakpower">参数传入1000即可</param>
    public override void TrapBreaking(int breakpower)
    {
        if (m_bBreaking)
            return;

        m_iBreakCount -= breakpower;
        
        if (m_iBreakCount <= 0)
        {
            PlayerManager.m_csPlayerProperty.AddTrapBreakCount();
            
            if (!m_snd.isPlaying())
                m_snd.play("Sound/Trap/TRAP_Riprap");
            m_bBreaking = true;
            
            m_collider.enabled = false;

            m_ani.Play("Break");
            // After 0.5 s, Disappear turns the gathered renderers off; ReSetState turns them back
            // on.
            SetDisappear(0.5f);

            RoadManager.m_csRoadPerfabs.CreateBubble(transform);
        }
    }

    /// <summary>
    /// 回复状态，注意动画切换
    /// </summary>
    public override void ReSetState()
    {
        m_bBreaking = false;
        m_iBreakCount = 1;
        m_ani.Play("Stay");
        m_collider.enabled = true;

        // Re-enabling the renderers undoes Disappear, so a reused pile is visible again.
        foreach (MeshRenderer mr in m_arrMeshRenderers)
            mr.enabled = true;
    }

    protected override void Disappear()
    {
        foreach (MeshRenderer mr in m_arrMeshRenderers)
            mr.enabled = false;
    }
}
