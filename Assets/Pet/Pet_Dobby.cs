/*
 * Dobby pet with all prices zero and an empty PropFunc, so using it changes nothing.
 */
using UnityEngine;

public class Pet_Dobby : Pet
{
    public Pet_Dobby(int level, int starPrice, int diamondPrice, int RMBPrice, float addStarRate, float addScoreRate)
        : base(level, starPrice, diamondPrice, RMBPrice, addStarRate, addScoreRate)
    { 
    }

    public override void PropFunc()
    {
    }
}
