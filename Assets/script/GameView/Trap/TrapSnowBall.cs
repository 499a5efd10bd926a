/*
 * Snowball obstacle with its own movement. Each frame it probes straight down: it falls while
 * airborne and, once grounded, rolls left at its roll speed plus the player's move speed while
 * spinning about z. Its Update does not call Init or base.Update, and its break methods are empty.
 */
using UnityEngine;

public class TrapSnowBall : TrapBase {

    public float f_RollSpeed;
    public float f_RotSpeed;
    public LayerMask m_LayerMask;
    public Vector3 v_ShowPos;
    public float f_FallSpeed;

    private bool m_bGround;
    private SphereCollider m_Col;
    private Transform m_trans;
    private Vector3 m_vMove;

    /// <summary>
    /// 显示雪球
    /// </summary>
    public void Show()
    {
        m_trans.position = v_ShowPos;
    }

    public override void ReSetState()
    {
    }

    protected override void Disappear()
    {
    }

    public override void TrapBreaking(int breakpower)
    {
    }

    void Start()
    {
        m_Col = GetComponent<SphereCollider>();
        m_trans = transform;
    }

    void Update()
    {
        // The G key places the ball at v_ShowPos through Show.
        if (Input.GetKeyDown(KeyCode.G))
            Show();

        // The probe length is the collider radius scaled by localScale.y; for example, radius 0.5
        // at scale 2 reaches 1 unit.
        m_bGround = Physics.Raycast(m_trans.position, -Vector3.up, m_Col.radius * m_trans.localScale.y, m_LayerMask.value);
        m_vMove = Vector3.zero;
        if (!m_bGround)
        {
            m_vMove.y += -f_FallSpeed * Time.deltaTime;
        }
        else
        {
            m_vMove.x += -(f_RollSpeed + PlayerManager.m_csPlayerProperty.MoveSpeed) * Time.deltaTime;
            m_trans.Rotate(Vector3.forward * f_RotSpeed * Time.deltaTime);
        }

        m_trans.position += m_vMove;
    }
}
