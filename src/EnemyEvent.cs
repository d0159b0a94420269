/*
 * Abstract base for enemy logic events; the enemy behavior is looked up by tag while still unset,
 * then shared by all subclasses.
 */
using UnityEngine;

public abstract class EnemyEvent : GameLogicEvent {
    protected static EnemyBehavior _enemyBehavior;

    public EnemyEvent() {
        if (_enemyBehavior == null) {
            _enemyBehavior = GameObject.FindGameObjectWithTag("Enemy").GetComponent<EnemyBehavior>();
        }
    }

    public abstract override void Run();
}
