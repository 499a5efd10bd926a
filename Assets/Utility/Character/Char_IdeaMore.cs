/*
 * IdeaMore character, built by Character.CreateCharacterByID with its prop and diamond chances;
 * PropFunc only logs a line and changes no game state.
 */
using UnityEngine;

public class Char_IdeaMore : Character{

    public Char_IdeaMore(int level, int starPrice, int diamondPrice, int RMBPrice, float addStarRate, float addScoreRate, float getPropRate, float getDiamondRate)
        : base(level, starPrice, diamondPrice, RMBPrice, addStarRate, addScoreRate, getPropRate, getDiamondRate)
    { 
        
    }

    public override void PropFunc()
    {
        Debug.Log("PropFunc_Char_IdeaMore");
    }
}
