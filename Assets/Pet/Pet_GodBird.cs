/*
 * God-bird pet whose PropFunc only writes a debug log line; it is built by Pet.CreatePetByID.
 */
using UnityEngine;

public class Pet_GodBird : Pet {

    public Pet_GodBird(int level, int starPrice, int diamondPrice, int RMBPrice, float addStarRate, float addScoreRate)
        : base(level, starPrice, diamondPrice, RMBPrice, addStarRate, addScoreRate)
    { 
    }

    public override void PropFunc()
    {
        Debug.Log("PropFunc GodBird");
    }
}
