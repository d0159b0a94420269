/*
 * Enemy event that lowers the shared enemy's attack counter when run.
 */
using UnityEngine;

public class DecrementEnemyAttackCounterEvent : EnemyEvent {
	public DecrementEnemyAttackCounterEvent() {
	}

    public override void Run() {
        _enemyBehavior.DecrementAttackCounter();
    }
}
