/*
 * Supplies bird movement settings from static state. SetBirdEvent picks a type and an optional
 * lifetime. Each GetNextBirdEvent call first ticks the lifetime by Time.deltaTime, then overwrites
 * one shared BirdEventStruct with fixed offsets and height limits for the current type. The
 * default time of -2 means the event never expires. Any time of -1 or more counts down and falls
 * back to Bird_Leave once it drops below zero. Every call returns the same object, so callers see
 * its fields change on the next call.
 */
using UnityEngine;

public class BirdEventStruct
{
    public float m_fOffectX;
    public float m_fOffectY;

    public float m_fMaxHight;
    public float m_fMinHight;
}

public class BirdEvent : MonoBehaviour
{
    //Val
    static BirdEventType m_eventType = BirdEventType.Bird_Leave;
    /// <summary>
    /// Any value below -1 switches the countdown off.
    /// </summary>
    static float m_fEventTime = -2;

    static BirdEventStruct m_besBirdEvent = new BirdEventStruct();

    //Function

    public static BirdEventStruct GetNextBirdEvent()
    {
        // The struct is a class, so the ref only lets the helpers write fields in place; the one
        // shared instance is returned.
        EventSwitch(ref m_besBirdEvent);
        return m_besBirdEvent;
    }

    public static void SetBirdEvent(BirdEventType eventType, float time = -2)
    {
        m_fEventTime = time;
        m_eventType = eventType;
    }

    public static BirdEventType CurState()
    {
        return m_eventType;
    }

    //Logic

    static void EventSwitch(ref BirdEventStruct bes)
    {
        // The countdown runs before the switch, so an event that expires on this call already
        // gives Leave values. Example: 0.01 left with a deltaTime of 0.02 leaves -0.01, which
        // reverts the type to Leave.
        EventCounter();
        switch (m_eventType)
        {
            case BirdEventType.Bird_Sumon:
                {
                    EventSumon(ref bes);
                }
                break;

            case BirdEventType.Bird_Leave:
                {
                    EventLeave(ref bes);
                }
                break;

            case BirdEventType.Bird_FlyHight:
                {
                    EventFlyHight(ref bes);
                }
                break;

            case BirdEventType.Bird_LiftOff:
                {
                    EventLiftOff(ref bes);
                }
                break;
        }
    }

    static void EventCounter()
    {
        // A time passed in between -1 and 0 expires on the first tick.
        if (m_fEventTime < -1)
        {
            return;
        }
        // Time is taken off once per GetNextBirdEvent call, so the countdown follows real time
        // only if that call runs once per frame.
        m_fEventTime -= Time.deltaTime;
        if (m_fEventTime < 0)
        {
            m_eventType = BirdEventType.Bird_Leave;
            m_fEventTime = -2;
        }
    }

    static void EventSumon(ref BirdEventStruct bes)
    {
        bes.m_fOffectX = 0;
        bes.m_fOffectY = 10;
        bes.m_fMaxHight = 20;
        bes.m_fMinHight = 5;
    }

    static void EventLeave(ref BirdEventStruct bes)
    {
        bes.m_fOffectX = -30;
        bes.m_fOffectY = 50;
        bes.m_fMaxHight = 20;
        bes.m_fMinHight = 5;
    }

    static void EventFlyHight(ref BirdEventStruct bes)
    {
        bes.m_fOffectX = 0;
        bes.m_fOffectY = 0;
        bes.m_fMaxHight = 50;
        bes.m_fMinHight = 5;
    }

    static void EventLiftOff(ref BirdEventStruct bes)
    {
        bes.m_fOffectX = 60;
        bes.m_fOffectY = 50;
        bes.m_fMaxHight = 50;
        bes.m_fMinHight = 5;
    }
}
