/*
 * Game logic event that passes the end of a match to the battle controller.
 */
using UnityEngine;

public class OnMatchEndEvent : GameLogicEvent {
    public OnMatchEndEvent() {}

    public override void Run() {
        _battleController.OnMatchEnd();
	}
}
