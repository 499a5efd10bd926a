/*
 * Base for one-use props. It holds a star price and a diamond price and builds the seven kinds
 * from EPropConsume, and cost spends the player's currency.
 */
using UnityEngine;

public abstract class ConsumeProp :IFunctionProp{

    public const int CONSUME_PROP_NUM = 7;

    /// <summary>
    /// Each prop is priced in one currency: the factory sets exactly one of these two above zero.
    /// </summary>
    public int i_Price_Star;
    public int i_Price_Diamond;


    public ConsumeProp(int starPrice, int diamondPrice)
    {
        i_Price_Star = starPrice;
        i_Price_Diamond = diamondPrice;
    }

    /// <summary>
    /// 通过ID创建消耗道具
    /// </summary>
    public static ConsumeProp CreateConsumePropByID(EPropConsume id)
    {
        // An id with no branch below returns null.
        ConsumeProp temp = null;
        if (id == EPropConsume.DoubleStar)
        {
            temp = new CP_DoubleStar(200, 0);
        }
        else if (id == EPropConsume.DoubleScore)
        {
            temp = new CP_DoubleScore(1000, 0);
        }
        else if (id == EPropConsume.DoubleDiamond)
        {
            temp = new CP_DoubleDiamond(0, 10);
        }
        else if (id == EPropConsume.Sprint)
        {
            temp = new CP_Sprint(300, 0);
        }
        else if (id == EPropConsume.ChangeCharacter)
        {
            temp = new CP_ChangeCharacter(500, 0);
        }
        else if (id == EPropConsume.Life)
        {
            temp = new CP_Life(0, 10);
        }
        else if (id == EPropConsume.MoreProp)
        {
            temp = new CP_MoreProp(100, 0);
        }
        return temp;
    }

    /// <summary>
    /// Stars take priority, so with a star price set, a shortfall returns false without trying
    /// diamonds. On success the reduced count is saved through GameXmlReader. A prop whose two
    /// prices are both zero returns false.
    /// </summary>
    public bool cost()
    {
        UserProperty user = UserProperty.getInstance();
        if (i_Price_Star > 0 )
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
        Debug.Log("钻石星星都不足,弹出充值界面");
        return false;
    }
}
