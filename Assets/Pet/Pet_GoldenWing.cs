/*
 * GoldenWing pet whose PropFunc turns on the player's double jump and then fires the GoldenWing
 * prop through PropsManager.
 */
using UnityEngine;

public class Pet_GoldenWing : Pet {
    public Pet_GoldenWing(int level, int starPrice, int diamondPrice, int RMBPrice, float addStarRate, float addScoreRate)
        : base(level, starPrice, diamondPrice, RMBPrice, addStarRate, addScoreRate)
    { 
    }

    public override void PropFunc()
    {
        PlayerManager.m_csPlayerProperty.IsDoubleJump = true;
        PropsManager.PropFunctionByID(PropTypeID.GoldenWing);
    }
}
