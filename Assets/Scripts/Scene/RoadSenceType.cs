/*
 * Road scene kinds, Forest as 0 and Snow as 1, the two sets GameScene builds.
 */
using UnityEngine;

public enum RoadSenceType
{
	SenceType_Forest = 0,
	SenceType_Snow = 1,
}
