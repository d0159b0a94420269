/*
 * Event tied to one block when built; running it asks that block to check for a powerup, unless
 * the block is null.
 */
using UnityEngine;

public class CheckForPowerupEvent : GameLogicEvent {
    TopLevelBlock _blockBehavior;

	public CheckForPowerupEvent(TopLevelBlock blockBehavior){
        _blockBehavior = blockBehavior;
	}

    public override void Run() {
        if (_blockBehavior != null)
        {
            _blockBehavior.CheckForPowerupEventRun();
        }
    }
}
