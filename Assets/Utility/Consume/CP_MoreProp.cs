/*
 * A consumable prop with star and diamond prices, timed GAME_START, whose effect sets PropRateAdd
 * to 0.1.
 */
using UnityEngine;

public class CP_MoreProp : ConsumeProp {

    public CP_MoreProp(int starPrice, int diamondPrice) :
        base(starPrice, diamondPrice)
    {
        type = PropTimingType.GAME_START;
    }

    public override void PropFunc()
    {
        PlayerManager.m_csPlayerProperty.PropRateAdd = 0.1f;
    }
}
