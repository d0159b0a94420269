/*
 * A game event whose Run is empty, so running one does nothing.
 */
using UnityEngine;

public class SpawnEvent : GameEvent {
	public override void Run(){}
}
