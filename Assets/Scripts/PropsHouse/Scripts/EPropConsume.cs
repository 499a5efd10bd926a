/*
 * Numbers seven consumable prop kinds from 0 to 6.
 */
using UnityEngine;

public enum EPropConsume
{
	DoubleStar = 0,
	DoubleScore = 1,
	DoubleDiamond = 2,
	Sprint = 3,
	ChangeCharacter = 4,
	Life = 5,
	MoreProp = 6,
}
