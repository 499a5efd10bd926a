/*
 * Names six bird event kinds, numbered 0 to 5 in declaration order.
 */
using UnityEngine;

public enum BirdEventType
{
    Bird_Sumon = 0,
    Bird_LiftOff,
    Bird_FlyHight,
    Bird_Descent,
    Bird_Leave,
    Bird_Sprint,
}
