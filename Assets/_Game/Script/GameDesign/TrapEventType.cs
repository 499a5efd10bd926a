/*
 * Trap event kinds: Trap_Normal is 0, giving batches of two traps, and Trap_Safe is 1, giving
 * none.
 */
using UnityEngine;

public enum TrapEventType
{
    Trap_Normal = 0,
    Trap_Safe,
}
