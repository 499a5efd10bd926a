/*
 * Three button states numbered 0 to 2: Unget, Get and Got.
 */
using UnityEngine;

public enum Button_State
{
    Unget = 0,
    Get,
    Got,
}
