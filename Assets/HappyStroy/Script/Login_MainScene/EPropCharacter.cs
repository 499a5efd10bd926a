/*
 * Numbers three characters 0 to 2, with Null at -1; GameScene passes Null for the Susan prefab.
 */
using UnityEngine;

public enum EPropCharacter
{
	Null = -1,
	Susan = 0,
	IdeaMore = 1,
	SnowWhite = 2,
}
