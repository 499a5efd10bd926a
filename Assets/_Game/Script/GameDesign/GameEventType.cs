/*
 * Three game event kinds numbered 0 to 2, with Game_Normal first.
 */
using UnityEngine;

public enum GameEventType
{
    Game_Normal = 0,
    Game_Over,
    Game_Safe,
}
