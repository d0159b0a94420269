/*
 * Animation event whose Run starts match clearing on the board behavior.
 */
using System.Collections.Generic;
using UnityEngine;

public class ClearMatchesEvent : AnimationEvent {

    protected static bool isClearingMatches = false;
  
    internal static List<StaticVariables.LimbType> throwLimbList;

    public ClearMatchesEvent() {
        // The board behavior must already be set when this event is built, since its GameObject
        // supplies the BattleController.
        _battleController = _boardBehavior.gameObject.GetComponent<BattleController>();
        // The static limb list is created once and then kept by later instances.
        if (throwLimbList == null) {
            throwLimbList = new List<StaticVariables.LimbType>();
        }
    }

    public override void Run() {
        _boardBehavior.StartClearMatch();
    }
}
