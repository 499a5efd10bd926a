/*
 * Thorn obstacle with a 1000 break counter and a sound on each hit. On breaking, it counts the
 * break, deactivates itself and spawns a bubble.
 */
using UnityEngine;

public class TrapThoms : TrapBase {

	// Use this for initialization
	void Awake () 
    {
        Init();
        m_iTrapID = TrapTypeID.Thoms;
        ReSetState();
	}

    public override void TrapBreaking(int breakpower)
    {
        if (m_bBreaking)
            return;
        m_iBreakCount -= breakpower;
        m_snd.play("Sound/Trap/TRAP_Thoms");
        if (m_iBreakCount <= 0)
        {
            PlayerManager.m_csPlayerProperty.AddTrapBreakCount();
            m_bBreaking = true;
            gameObject.SetActive(false);
            RoadManager.m_csRoadPerfabs.CreateBubble(transform);
        }
    }

    public override void ReSetState()
    {
        // A single power-1 hit only lowers the counter to 999; power 1000, or the invincibility
        // hit of 2000, breaks it.
        m_iBreakCount = DISABLE_BREAKING;
        m_bBreaking = false;
    }



    protected override void Disappear()
    {
    }
}
