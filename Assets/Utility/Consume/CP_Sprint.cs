/*
 * Game-start prop that starts the bird's 15-second sprint through BirdCtrl.BeginSprint.
 */
using UnityEngine;

public class CP_Sprint : ConsumeProp {

    public CP_Sprint(int starPrice, int diamondPrice) :
        base(starPrice, diamondPrice)
    {
        type = PropTimingType.GAME_START;
    }

    public override void PropFunc()
    {
        BirdCtrl.BeginSprint();
    }
}
