/*
 * Works like StarEvent, but for traps. A static event type fills one shared TrapEventStruct with a
 * trap count on each GetNextTrapvent call: 2 for Trap_Normal, 0 for Trap_Safe. SetTrapEvent
 * changes the type for an optional number of calls, -1 meaning no limit, and passes Sel_Trap to
 * RoadManager when one exists. When the count reaches 0, the type returns to Trap_Normal.
 */
using UnityEngine;

public class TrapEventStruct
{
    public int m_iCount;
}

public class TrapEvent : MonoBehaviour
{
    //Val
    static TrapEventType m_eventType = TrapEventType.Trap_Normal;
    static int m_iEventCount = -1;
    static TrapEventStruct m_tesTrapEvent = new TrapEventStruct();

    //Function
    public static TrapEventStruct GetNextTrapvent()
    {
        EventSwitch(ref m_tesTrapEvent);
        return m_tesTrapEvent;
    }

    public static void SetTrapEvent(TrapEventType eventType, int count = -1)
    {
        m_iEventCount = count;
        m_eventType = eventType;

        RoadManager rm = GameObject.FindObjectOfType<RoadManager>();
        if (rm != null)
        {
            rm.OnRoadEvent_Change(RoadEventSelection.Sel_Trap);
        }
    }

    //Logic
    static void EventSwitch(ref TrapEventStruct tes)
    {
        switch (m_eventType)
        {
            case TrapEventType.Trap_Normal:
                {
                    EventNormal(ref tes);
                }
                break;

            case TrapEventType.Trap_Safe:
                {
                    EventSafe(ref tes);
                }
                break;
        }
        // With a count of 1, the next call still returns the safe count and then restores
        // Trap_Normal.
        EventCounter();
    }

    static void EventCounter()
    {
        if (m_iEventCount == -1)
        {
            return;
        }
        m_iEventCount--;
        if (m_iEventCount == 0)
        {
            m_eventType = TrapEventType.Trap_Normal;
            m_iEventCount = -1;
        }
    }

    static void EventNormal(ref TrapEventStruct tes)
    {
        tes.m_iCount = 2;
    }

    static void EventSafe(ref TrapEventStruct tes)
    {
        tes.m_iCount = 0;
    }
}
