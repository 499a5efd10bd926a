/*
 * Two road tile event kinds: RoadTile_Normal is 0 and RoadTile_Safe is 1.
 */
using UnityEngine;

public enum RoadTileEventType
{
    RoadTile_Normal = 0,
    RoadTile_Safe,
}
