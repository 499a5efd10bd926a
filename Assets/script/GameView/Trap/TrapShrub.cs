/*
 * Bush obstacle that breaks on one hit and then fades its renderers instead of hiding them. While
 * breaking, Update lowers alpha by 0.01 per frame for at most five seconds.
 */
using UnityEngine;

public class TrapShrub : TrapBase {

    const float m_fDisapperTime = 5;
    public Animator m_ani;
    public GameObject m_parentMesh;
    public Renderer[] m_arrMeshRenderers;
    Collider m_collider;
    /// <summary>
    /// Remaining fade time in seconds, restored to 5 on reset.
    /// </summary>
    float m_fCurrDisapperTime = m_fDisapperTime;

    // Use this for initialization
    void Awake()
    {
        Init();
        m_iTrapID = TrapTypeID.Shrub;
        m_collider = GetComponent<Collider>();
        m_arrMeshRenderers = m_parentMesh.GetComponentsInChildren<Renderer>();
        ReSetState();
    }

    public override void TrapBreaking(int breakpower)
    {
        if (m_bBreaking)
            return;
        m_iBreakCount -= breakpower;
        m_snd.play("Sound/Trap/TRAP_Shrub");

        if (m_iBreakCount <= 0)
        {
            PlayerManager.m_csPlayerProperty.AddTrapBreakCount();
            m_bBreaking = true;
            m_collider.enabled = false;
            m_ani.Play("Break");

            RoadManager.m_csRoadPerfabs.CreateBubble(transform);
        }
    }
    public override void ReSetState()
    {
        m_bBreaking = false;
        m_iBreakCount = 1;
        m_collider.enabled = true;
        m_ani.Play("Stay");
        m_fCurrDisapperTime = m_fDisapperTime;
        foreach (Renderer rdr in m_arrMeshRenderers)
        {
            // Reset forces every renderer's material colour to opaque white, so any tint set
            // elsewhere is replaced.
            rdr.material.color = new Color(1f, 1f, 1f, 1f);
        }
    }

    protected override void Disappear()
    {
    }

    protected override void Update()
    {
        base.Update();
        if (!m_bBreaking)
            return;
        AlphaSmooth();
    }

    void AlphaSmooth()
    {
        // The fade stops when alpha reaches 0.01 or when the timer runs out. At 60 fps, alpha
        // bottoms out after about 99 frames. At 15 fps, the five seconds end first, leaving alpha
        // near 0.25.
        if (m_fCurrDisapperTime < 0)
            return;
        m_fCurrDisapperTime -= Time.deltaTime;
        foreach (Renderer rdr in m_arrMeshRenderers)
        {
            float a = rdr.material.color.a;
            if (a > 0.01)
                a -= 0.01f;
            rdr.material.color = new Color(1f, 1f, 1f, a);
        }
    }
}
