/*
 * Numbers four pets 0 to 3, with Dobby at 2.
 */
using UnityEngine;

public enum EPropPet
{
    Hercules = 0,
    GoldenWing = 1,
    Dobby = 2,
    GodBird = 3,
}
