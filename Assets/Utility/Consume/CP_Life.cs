/*
 * Prop applied at player death that flags the player as having a second life.
 */
using UnityEngine;

public class CP_Life : ConsumeProp {

    public CP_Life(int starPrice, int diamondPrice) :
        base(starPrice, diamondPrice)
    {
        type = PropTimingType.GAME_DIE;
    }

    public override void PropFunc()
    {
        PlayerManager.m_csPlayerProperty.IsDoubleLife = true;
    }
}
