/*
 * Hercules pet, priced in stars by the factory, whose PropFunc does nothing when called.
 */
using UnityEngine;

public class Pet_Hercules : Pet {
    public Pet_Hercules(int level, int starPrice, int diamondPrice, int RMBPrice, float addStarRate, float addScoreRate)
        : base(level, starPrice, diamondPrice, RMBPrice, addStarRate, addScoreRate)
    { 
        
    }

    public override void PropFunc()
    {
    }
}
