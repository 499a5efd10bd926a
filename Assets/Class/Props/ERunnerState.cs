/*
 * Names seven runner states, numbered from RUN at 0 to ATTACK at 6.
 */
using UnityEngine;

public enum ERunnerState
{
	RUN = 0,
	JUMP_UP,
	TOUCH_GROUND,
	FALL,
	FALL_2,
	FLY,
	ATTACK,
}
