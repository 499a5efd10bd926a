/*
 * Base for pets; its factory maps an EPropPet id to a subclass with fixed prices and rates and
 * clamps the level.
 */
using UnityEngine;

public abstract class Pet : LevelBase {

    public const int PET_NUMBER = 4;

    public Pet(int level, int starPrice, int diamondPrice, int RMBPrice, float addStarRate, float addScoreRate)
        : base(level, starPrice, diamondPrice, RMBPrice, addStarRate, addScoreRate)
    { 
    
    }

    /// <summary>
    /// Hercules, GoldenWing and Dobby clamp the level to 0..15, GodBird to 0..20; an unmatched id
    /// returns null.
    /// </summary>
    public static Pet CreatePetByID(EPropPet id, int level)
    {
        Pet temp = null;
        if (id == EPropPet.Hercules)
        {
            temp = new Pet_Hercules(Mathf.Clamp(level, 0, 15), 7800, 0, 7, 0.06f, 0.04f);
        }
        else if (id == EPropPet.GoldenWing)
        {
            temp = new Pet_GoldenWing(Mathf.Clamp(level, 0, 15), 0, 218, 14, 0.08f, 0.06f);
        }
        else if (id == EPropPet.Dobby)
        {
            temp = new Pet_Dobby(Mathf.Clamp(level, 0, 15), 0, 0, 0, 0.05f, 0.03f);
        }
        else if (id == EPropPet.GodBird)
        {
            temp = new Pet_GodBird(Mathf.Clamp(level, 0, 20), 0, 418,21, 0.1f, 0.07f);
        }
        return temp;
    }
}
