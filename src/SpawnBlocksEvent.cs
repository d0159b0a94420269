/*
 * Game logic event whose Run body is empty and changes no state.
 */
using UnityEngine;

public class SpawnBlocksEvent : GameLogicEvent {
	public SpawnBlocksEvent() {
	}

    public override void Run() {

    }
}
