/*
 * Game-over prop that sets the result star multiplier to 2; the value is assigned, so a second use
 * keeps it at 2.
 */
using UnityEngine;

public class CP_DoubleStar : ConsumeProp {
    public CP_DoubleStar(int starPrice, int diamondPrice) : 
        base(starPrice, diamondPrice) 
    {
        type = PropTimingType.GAME_OVER;
    }

    /// <summary>
    /// 在道具购买界面点击按钮触发函数
    /// </summary>
    public override void PropFunc()
    {
        PlayerManager.m_csPlayerProperty.ResultStarMult = 2;
    }
}
