/*
 * Vine obstacle that breaks on the first hit. It disables its collider, plays the Break animation,
 * then swings out by rotating and moving forward each frame. The base timer hides its mesh two
 * seconds later.
 */
using UnityEngine;

public class TrapRattan : TrapBase {

    enum RattanState
    {
        Stay,
        MoveIn,
        MoveOut,
    }

    public Animator m_ani;
    public float m_fMoveSpeed  = 30;
    public SkinnedMeshRenderer m_meshRender;
    Collider m_collider;
    RattanState m_rattanState;

    // Use this for initialization
    void Awake()
    {
        Init();
        m_iTrapID = TrapTypeID.Rattan;
        m_collider = GetComponent<Collider>();
        ReSetState();
    }

    protected override void Update()
    {
        base.Update();

        switch (m_rattanState)
        {
            case RattanState.Stay:
                break;

            case RattanState.MoveOut:
                MoveOut();
                break;

            default:
                break;
        }
    }

    public override void TrapBreaking(int breakpower)
    {
        if (m_bBreaking)
            return;

        m_iBreakCount -= breakpower;
        // The sound plays on every hit, even one that does not break it.
        m_snd.play("Sound/Trap/TRAP_Rattan");

        if (m_iBreakCount <= 0)
        {

            PlayerManager.m_csPlayerProperty.AddTrapBreakCount();

            m_bBreaking = true;
            collider.enabled = false;
            m_ani.Play("Break");
            m_rattanState = RattanState.MoveOut;

            RoadManager.m_csRoadPerfabs.CreateBubble(m_thisTrans);

            // The mesh is hidden after 2 seconds through Disappear. MoveOut keeps running
            // afterwards, since the state is not reset there.
            SetDisappear(2);
        }

    }

    public override void ReSetState()
    {
        m_collider.enabled = true;
        m_meshRender.enabled = true;
        m_bBreaking = false;
        m_rattanState = RattanState.Stay;
        m_iBreakCount = 1;
        m_ani.Play("Stay");
    }

    protected override void Disappear()
    {
        m_meshRender.enabled = false;
    }

    private void MoveOut()
    {
        // Rotates 120 degrees per second around local x and moves m_fMoveSpeed units per second
        // forward; at the default 30, that is 0.3 units per 0.01 s frame.
        m_thisTrans.Rotate(Vector3.right * 120 * Time.deltaTime);
        m_thisTrans.Translate(Vector3.forward * m_fMoveSpeed * Time.deltaTime);
    }
}
