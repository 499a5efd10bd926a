/*
 * Eight trap kinds numbered 1 to 8, with Null as 0; GameScene's Traps builds them in this order.
 */
using UnityEngine;

public enum TrapTypeID
{
	Null = 0,
	FallTree = 1,
	HugeRock = 2,
	Rattan = 3,
	Riprap = 4,
	Shrub = 5,
	SpiderWeb = 6,
	Thoms = 7,
	TreeBlight = 8,
}
