/*
 * Three timing points; GAME_START has the same value as GAME_READY, 0, so the two cannot be told
 * apart.
 */
using UnityEngine;

public enum PropTimingType
{
	GAME_READY = 0,
	GAME_START = GAME_READY,
	GAME_DIE = 1,
	GAME_OVER = 2,
}
