/*
 * Spider-web obstacle that plays its sound on every hit and breaks on the first. It disables its
 * collider, plays Break, spawns a bubble and hides its skinned mesh half a second later.
 * ReSetState shows the mesh again.
 */
using UnityEngine;

public class TrapSpiderWeb : TrapBase {

    public Animator m_ani;
    public SkinnedMeshRenderer m_meshRender; 
    private Collider m_collider;

    // Use this for initialization
    void Awake()
    {
        Init();
        m_iTrapID = TrapTypeID.SpiderWeb;
        m_collider = GetComponent<Collider>();
        ReSetState();
    }

    public override void TrapBreaking(int breakpower)
    {
        if (m_bBreaking)  
            return;
        m_iBreakCount -= breakpower;
        m_snd.play("Sound/Trap/TRAP_SpiderWeb");

        if (m_iBreakCount <= 0)
        {
            PlayerManager.m_csPlayerProperty.AddTrapBreakCount(); 
            m_bBreaking = true;
            m_ani.Play("Break");
            m_collider.enabled = false;
            RoadManager.m_csRoadPerfabs.CreateBubble(transform);

            // The 0.5 s delay leaves the Break animation on screen before Disappear hides the
            // mesh.
            SetDisappear(0.5f);
        }
    }
    public override void ReSetState()
    {
        m_bBreaking = false;
        m_iBreakCount = 1;
        m_collider.enabled = true;
        m_ani.Play("Stay");

        m_meshRender.enabled = true;
    }

    protected override void Disappear()
    {
        m_meshRender.enabled = false;
    }
}
