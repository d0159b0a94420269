/*
 * Abstract base for animation events; every construction looks up the object tagged "Enemy" again
 * and clears the animation flag.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public abstract class AnimationEvent : GameEvent {

    protected static EnemyBehavior _enemyBehavior;

    protected bool isPlayingLakAnimation;

    public AnimationEvent() {
        _enemyBehavior = GameObject.FindGameObjectWithTag("Enemy").GetComponent<EnemyBehavior>();
        isPlayingLakAnimation = false;
    }

    public abstract override void Run();
}
