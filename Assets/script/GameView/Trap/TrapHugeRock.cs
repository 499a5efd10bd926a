/*
 * Boulder obstacle that needs two points of break power. Once broken, it rolls along +z while
 * rotating and drops once the ground below it is gone. Update runs this state machine on top of
 * the base leftward drift.
 */
using UnityEngine;

public class TrapHugeRock : TrapBase {

    enum RockState
    {
        Stay,
        Roll,
        Fall,
    }

    public Transform m_trsHugeRock;
    public float m_fRollSpeed = 2f;
    public float m_fFallSpeed = 4f;
    public LayerMask m_lmRaycastMask;
    /// <summary>
    /// Half the collider's height, used both to lift the rock on reset and to offset the ground
    /// probe.
    /// </summary>
    private float m_fRockHight;

    Collider m_collider;
    RockState m_rockState;

    // Use this for initialization
	void Awake () 
    {
        Init();
        m_iTrapID = TrapTypeID.HugeRock;
        m_collider = GetComponent<Collider>();
        ReSetState();
	}

    public override void TrapBreaking(int breakpower)
    {
        if (m_bBreaking)
            return;
        // The counter starts at 2, so two hits of power 1, or one hit of 2 or more, start the
        // roll.
        m_iBreakCount -= breakpower;
        if (m_iBreakCount <= 0)
        {
            PlayerManager.m_csPlayerProperty.AddTrapBreakCount(); 

            m_rockState = RockState.Roll; 
            m_bBreaking = true;
            if (!m_snd.isPlaying())
                m_snd.play("Sound/Trap/TRAP_HugeRock");
        }
    }

    public override void ReSetState()
    {
        // Each reset lifts the transform by half the collider height from wherever it currently
        // is.
        m_fRockHight = m_collider.bounds.size.y * 0.5f;
        transform.Translate(Vector3.up * m_fRockHight);
        m_iBreakCount = 2;
        m_bBreaking = false;
        m_rockState = RockState.Stay; 
    }

    protected override void Disappear()
    {
    }

    protected override void Update()
    {
        base.Update();
        switch (m_rockState)
        {
            case RockState.Stay:
                break;

            case RockState.Roll:
                Rolling();
                break;

            case RockState.Fall:
                Falling();
                break;

            default:
                break;
        }
    }

    void Rolling()
    {
        if (!RaycastDown()) m_rockState = RockState.Fall;
        // The spin rate in degrees per second is ten times the roll speed. With the default 2,
        // that is 20 degrees per second while moving 2 units per second along z.
        m_trsHugeRock.Rotate(Vector3.right * m_fRollSpeed * 10 * Time.deltaTime);
        m_thisTrans.position += Vector3.forward * m_fRollSpeed * Time.deltaTime;
    }

    void Falling()
    {
        m_thisTrans.position += -Vector3.up * m_fFallSpeed  * Time.deltaTime;
    }

    bool RaycastDown()
    {
        RaycastHit hit;
        Vector3 vec3 = m_thisTrans.position;
        // The probe starts behind the centre by 0.3 of the half height (0.6 units for a
        // 4-unit-tall collider) and reaches 10 units down against m_lmRaycastMask.
        vec3.z -= m_fRockHight * 0.3f;
        if (Physics.Raycast(vec3, -Vector3.up, out hit, 10, m_lmRaycastMask.value))
            return true;
        else
            return false;
    }
}
