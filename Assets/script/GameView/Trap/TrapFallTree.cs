/*
 * Fallen-tree obstacle that starts with the 1000 break counter and plays its sound on every hit.
 * On breaking, it counts the break, hides itself and spawns a bubble at its position.
 */
using UnityEngine;

public class TrapFallTree : TrapBase {

	// Use this for initialization
    void Start()
    {
        m_iTrapID = TrapTypeID.FallTree;
        Init();
        ReSetState();
	}

    public override void TrapBreaking(int breakpower)
    {
        if (m_bBreaking)
            return;
        m_iBreakCount -= breakpower;
        m_snd.play("Sound/Trap/TRAP_FallTree");
        if (m_iBreakCount <= 0)
        {
            // Power 1000, or the 2000 from the invincibility check, breaks it in one hit; smaller
            // powers only accumulate.
            PlayerManager.m_csPlayerProperty.AddTrapBreakCount();

            m_bBreaking = true;
            gameObject.SetActive(false);

            RoadManager.m_csRoadPerfabs.CreateBubble(transform);
        }
    }

    public override void ReSetState()
    {
        m_bBreaking = false;
        m_iBreakCount = DISABLE_BREAKING;
    }



    protected override void Disappear()
    {
    }
}
