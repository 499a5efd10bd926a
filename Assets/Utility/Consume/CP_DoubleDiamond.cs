/*
 * Applied at game over; sets the diamond multiplier to 2, so using it twice still gives 2.
 */
using UnityEngine;

public class CP_DoubleDiamond : ConsumeProp {

    public CP_DoubleDiamond(int starPrice, int diamondPrice) :
        base(starPrice, diamondPrice)
    {
        type = PropTimingType.GAME_OVER;
    }

    public override void PropFunc()
    {
        PlayerManager.m_csPlayerProperty.ResultDiamondMult = 2;
    }

}
