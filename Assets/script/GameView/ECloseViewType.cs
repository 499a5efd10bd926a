/*
 * Close-view kinds with the same values as RoadSenceType: Forest is 0 and Snow is 1.
 */
using UnityEngine;

public enum ECloseViewType
{
    Forest = 0,
    Snow = 1,
}
