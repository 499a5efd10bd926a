/*
 * Hands out star batch layouts. A static event type picks one of two fixed layouts, which is
 * written into one shared StarEventStruct that GetNextStarEvent returns. SetStarEvent changes the
 * type, optionally for a set number of calls, and tells the scene's RoadManager that stars
 * changed.
 */
using UnityEngine;

/// <summary>
/// Settings for one batch; GetNextStarEvent refills and returns the same instance on each call, so
/// a caller that keeps it sees later batches' values.
/// </summary>
public class StarEventStruct
{
    public int m_iCountX;
    public int m_iCountY;

    public float m_fSpaceX;
    public float m_fSpaceY;

    public float m_fHight;
    public float m_fDeapth;

    public float m_fIncreaseY;
    public float m_fReturnHight;
}

public class StarEvent : MonoBehaviour
{
    //Val
    static StarEventType m_eventType = StarEventType.Star_Normal;
    /// <summary>
    /// -1 means no limit; a positive value is the number of further GetNextStarEvent calls that use
    /// the current type.
    /// </summary>
    static int m_iEventCount = -1;
    static StarEventStruct m_sesStarEvent = new StarEventStruct();

    //Function
    public static StarEventStruct GetNextStarEvent()
    {
        EventSwitch(ref m_sesStarEvent);
        return m_sesStarEvent;
    }

    public static void SetStarEvent(StarEventType eventType, int count = -1)
    {
        // A count of 0 behaves like -1: the first call lowers it to -1, and the limit never
        // triggers.
        m_iEventCount = count;
        m_eventType = eventType;

        RoadManager rm = GameObject.FindObjectOfType<RoadManager>();
        if (rm != null)
        {
            rm.OnRoadEvent_Change(RoadEventSelection.Sel_Star);
        }
    }

    public static StarEventType GetEventType()
    {
        return m_eventType;
    }

    //Logic
    static void EventSwitch(ref StarEventStruct ses)
    {
        switch (m_eventType)
        {
            case StarEventType.Star_Normal:
                {
                    EventNormal(ref ses);
                }
                break;

            case StarEventType.Star_Sky:
                {
                    EventSky(ref ses);
                }
                break;
        }
        // Counting after filling means a count of 3 serves the set type for three calls (3→2, 2→1,
        // 1→0), after which the type is Star_Normal with -1.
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
            m_eventType = StarEventType.Star_Normal;
            m_iEventCount = -1;
        }
    }

    static void EventNormal(ref StarEventStruct ses)
    {
        ses.m_iCountX = 5;
        ses.m_iCountY = 1;

        ses.m_fSpaceX = 3.5f;
        ses.m_fSpaceY = 3.5f;

        ses.m_fHight = 3.5f;
        ses.m_fDeapth = 0f;

        ses.m_fIncreaseY = 0f;
        ses.m_fReturnHight = 0f;
    }

    static void EventSky(ref StarEventStruct ses)
    {
        ses.m_iCountX = 10;
        ses.m_iCountY = 2;

        ses.m_fSpaceX = 3.5f;
        ses.m_fSpaceY = 3.5f;

        ses.m_fHight = 8f;
        ses.m_fDeapth = 1000f;

        ses.m_fIncreaseY = 1f;
        ses.m_fReturnHight = 4f;
    }
}
