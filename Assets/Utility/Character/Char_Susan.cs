/*
 * Susan character, free in the factory, with levels capped at 15; its PropFunc is empty and grants
 * no effect.
 */
using UnityEngine;

public class Char_Susan : Character {


    public Char_Susan(int level, int starPrice, int diamondPrice, int RMBPrice, float addStarRate, float addScoreRate, float getPropRate, float getDiamondRate)
        : base(level, starPrice, diamondPrice, RMBPrice, addStarRate, addScoreRate, getPropRate, getDiamondRate)
    { 
        
    }

    public override void PropFunc()
    {
    }
}
