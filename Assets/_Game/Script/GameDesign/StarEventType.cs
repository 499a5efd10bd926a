/*
 * Star event kinds; Star_Ground shares 0 with Star_Normal, and StarEvent's switch handles that
 * value and Star_Sky.
 */
using UnityEngine;

public enum StarEventType
{
    Star_Normal = 0,
    Star_Ground = Star_Normal,
    Star_Sky = 1,
}
