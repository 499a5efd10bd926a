/*
 * Numbers nine prop kinds 1 to 9; GameScene builds one bubble per value, in this order.
 */
using UnityEngine;

public enum PropTypeID
{
	DoubleStar = 1,
	Shoes = 2,
	Telescope = 3,
	Glove = 4,
	IceBoll = 5,
	Lightning = 6,
	Bone = 7,
	Hat = 8,
	GoldenWing = 9,
}
