/*
 * Supplies camera follow and shake settings from static state. SetCameraEvent picks a type and an
 * optional lifetime. Each GetNextCameraEvent call ticks the lifetime and then overwrites one
 * shared CameraEventStruct with that type's offsets, steps and shake amounts. A time of -2 (the
 * default) never expires. A time of -1 or more counts down by Time.deltaTime on each call and then
 * reverts to Camera_Normal. A type without a case in the switch leaves the struct's previous
 * values in place.
 */
using UnityEngine;

public class CameraEventStruct
{
    /// <summary>
    /// The defaults match EventNormal, so the struct reads as Normal before the first call.
    /// </summary>
    public float m_fOffsetX = 13;
    public float m_fStepX = 0.1f;

    public float m_fOffsetY = 13;
    public float m_fStepY = 0.1f;

    /// <summary>
    /// The shake fields are ints; Normal and Stop set them to 0, and Shake sets them to 3.
    /// </summary>
    public int m_fShakeY;
    public int m_fShakeX;
}

public class CameraEvent : MonoBehaviour
{
    //Val
    static CameraEventType m_eventType = CameraEventType.Camera_Normal;
    /// <summary>
    /// Any value below -1 turns the countdown off, as in BirdEvent.
    /// </summary>
    static float m_fEventTime = -2;
    static CameraEventStruct m_cesCurrEvent = new CameraEventStruct();


    //Function
    public static CameraEventStruct GetNextCameraEvent()
    {
        EventSwitch(ref m_cesCurrEvent);
        return m_cesCurrEvent;
    }

    public static void SetCameraEvent(CameraEventType eventType, float time = -2)
    {
        m_fEventTime = time;
        m_eventType = eventType;
    }

    //Logic
    static void EventSwitch(ref CameraEventStruct ces)
    {
        // Expiry is checked before the switch, so the call that runs out the time already returns
        // Normal values.
        EventCounter();
        switch (m_eventType)
        {
            case CameraEventType.Camera_Normal:
                {
                    EventNormal(ref ces);
                }
                break;

            case CameraEventType.Camera_Shake:
                {
                    EventShake(ref ces);
                }
                break;

            case CameraEventType.Camera_Stop:
                {
                    EventStop(ref ces);
                }
                break;
        }

    }

    static void EventCounter()
    {
        if (m_fEventTime < -1)
        {
            return;
        }
        m_fEventTime -= Time.deltaTime;
        if (m_fEventTime < 0)
        {
            m_eventType = CameraEventType.Camera_Normal;
            m_fEventTime = -2;
        }
    }

    static void EventNormal(ref CameraEventStruct ces)
    {
        ces.m_fOffsetX = 13;
        ces.m_fStepX = 0.1f;

        ces.m_fOffsetY = 13;
        ces.m_fStepY = 0.1f;

        ces.m_fShakeX = 0;
        ces.m_fShakeY = 0;
    }

    static void EventStop(ref CameraEventStruct ces)
    {
        ces.m_fOffsetX = 13;
        // Stop keeps the offsets but sets both steps to 0.
        ces.m_fStepX = 0f;

        ces.m_fOffsetY = 13;
        ces.m_fStepY = 0f;

        ces.m_fShakeX = 0;
        ces.m_fShakeY = 0;
    }

    static void EventShake(ref CameraEventStruct ces)
    {
        ces.m_fOffsetX = 13;
        // Shake also sets the steps to 0 and adds a shake of 3 on each axis.
        ces.m_fStepX = 0f;

        ces.m_fOffsetY = 13;
        ces.m_fStepY = 0f;

        ces.m_fShakeX = 3;
        ces.m_fShakeY = 3;
    }
}
