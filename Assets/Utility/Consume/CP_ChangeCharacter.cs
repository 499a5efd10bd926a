/*
 * Prop applied at player death that sets IsHasHelper; the factory prices it at 500 stars.
 */
using UnityEngine;

public class CP_ChangeCharacter : ConsumeProp {

    public CP_ChangeCharacter(int starPrice, int diamondPrice) :
        base(starPrice, diamondPrice)
    {
        type = PropTimingType.GAME_DIE;
    }

    public override void PropFunc()
    {
        PlayerManager.m_csPlayerProperty.IsHasHelper = true;
    }
}
