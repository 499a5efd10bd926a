/*
 * SnowWhite character, the priciest in the Character factory, with a level cap of 20; PropFunc
 * logs and turns on the player's double jump.
 */
using UnityEngine;

public class Char_SnowWhite : Character{

    public Char_SnowWhite(int level, int starPrice, int diamondPrice, int RMBPrice, float addStarRate, float addScoreRate, float getPropRate, float getDiamondRate)
        : base(level, starPrice, diamondPrice, RMBPrice, addStarRate, addScoreRate, getPropRate, getDiamondRate)
    { 
        
    }

    /// <summary>
    /// 角色功能
    /// </summary>
    public override void PropFunc()
    {
        Debug.Log("PropFunc_SnowWhite");
        PlayerManager.m_csPlayerProperty.IsDoubleJump = true;
    }
}
