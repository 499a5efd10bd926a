/*
 * Base for playable characters. It adds chances to get props and diamonds to the LevelBase prices
 * and per-level rates, and its static factory picks a subclass by id.
 */
using UnityEngine;

public abstract class Character : LevelBase {
 
    public const int CHARACTER_NUMBER = 3;

    protected float f_Rate_GetProp;     //获得道具的概率
    protected float f_Rate_GetDiamond;  //获得钻石的概率

    public Character(int level, int starPrice, int diamondPrice, int RMBPrice, float addStarRate, float addScoreRate,float getPropRate,float getDiamondRate)
        : base(level, starPrice, diamondPrice, RMBPrice, addStarRate, addScoreRate)
    {
        f_Rate_GetProp = getPropRate;
        f_Rate_GetDiamond = getDiamondRate;
    }


    /// <summary>
    /// Susan and IdeaMore clamp the level to 0..15 and SnowWhite to 0..20; any other id, Prince
    /// included, returns null.
    /// </summary>
    public static Character CreateCharacterByID(EPropCharacter id, int level)
    {
        Character temp = null;
        if (id == EPropCharacter.Susan)
        {
            temp = new Char_Susan(Mathf.Clamp(level, 0, 15), 0, 0, 0, 0.08f, 0.05f, 0.2f, 0.02f);
        }
        else if (id == EPropCharacter.IdeaMore)
        {
            temp = new Char_IdeaMore(Mathf.Clamp(level, 0, 15), 8888, 0, 10, 0.1f, 0.06f, 0.25f, 0.03f);
        }
        else if (id == EPropCharacter.SnowWhite)
        {
            temp = new Char_SnowWhite(Mathf.Clamp(level, 0, 20), 0, 588, 28, 0.15f, 0.1f, 0.35f, 0.05f);
        }
        return temp;
    }


    /// <summary>
    /// Both chances are returned as stored; unlike AddStarRate they do not scale with level.
    /// </summary>
    public float GetPropRate { 
        get{ return f_Rate_GetProp;}
    }
    public float GetDiamondRate
    {
        get { return f_Rate_GetDiamond; }
    }
}
