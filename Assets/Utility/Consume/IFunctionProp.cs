/*
 * Holds two abstract bases. IfunctionProp keeps the timing type that subclasses set and declares
 * PropFunc for the effect. LevelBase adds a level, prices in stars, diamonds and RMB, and
 * per-level bonus rates for pets and characters.
 */
using UnityEngine;

public abstract class IFunctionProp
{
    protected PropTimingType type;
    /// <summary>
    /// 道具性能放在此函数中
    /// </summary>
    abstract public void PropFunc();

    public PropTimingType UseType
    {
        get { return type; }
    }
}

public abstract class LevelBase : IFunctionProp
{
    protected int i_Level;
    protected int i_Price_Star;
    protected int i_Price_Diamond;
    protected int i_Price_RMB;

    protected float f_RateAdd_Star;
    protected float f_RateAdd_Score;

    public LevelBase(int level, int starPrice, int diamondPrice, int RMBPrice, float addStarRate, float addScoreRate)
    {
        i_Level = level;

        i_Price_Star = starPrice;
        i_Price_Diamond = diamondPrice;
        i_Price_RMB = RMBPrice;

        f_RateAdd_Star = addStarRate;
        f_RateAdd_Score = addScoreRate;
    }

    /// <summary>
    /// 花费购买道具
    /// </summary>
    public bool cost()
    {
        // Checks stars first, then diamonds, and takes the RMB path only when both prices are
        // zero; a shortfall in the set currency returns false with no fallback. The RMB path saves
        // the user and returns costByRMB's result.
        UserProperty user = UserProperty.getInstance();
        if (i_Price_Star > 0)
        {
            if (user.StarCount >= i_Price_Star)
            {
                user.StarCount -= i_Price_Star;
                GameXmlReader.getInstance().updateUserProperty(user);
                user = null;
                return true;
            }
        }
        else if (i_Price_Diamond > 0)
        {
            if (user.DiamondCount >= i_Price_Diamond)
            {
                user.DiamondCount -= i_Price_Diamond;
                GameXmlReader.getInstance().updateUserProperty(user);
                user = null;
                return true;
            }
        }
        else
        {
            bool temp = costByRMB(i_Price_RMB);
            GameXmlReader.getInstance().updateUserProperty(user);
            user = null;
            return temp;
        }
        return false;
    }
    /// <summary>
    /// RMB消费
    /// </summary>
    private bool costByRMB(int rmb)
    {
        Debug.Log("弹出短信付费框");
        return false;
    }

    /// <summary>
    /// Bonus rates grow linearly with level: Hercules at level 5 with 0.06 gives 0.3, and level 0
    /// gives no bonus.
    /// </summary>
    public float AddStarRate { get { return i_Level * f_RateAdd_Star; } }
    public float AddScoreRate { get { return i_Level * f_RateAdd_Score; } }
}
