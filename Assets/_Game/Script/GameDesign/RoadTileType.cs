using UnityEngine;

// RoadTileEvent takes the pool index (int)type - 1: 0 names no tile.
public enum RoadTileType
{
    Null = 0,
    /// <summary>
    /// RunningGround takes pool index 0 and HardGround index 1, which is the order of GameScene's
    /// tile arrays.
    /// </summary>
    RunningGround = 1,
    HardGround = 2,
}
