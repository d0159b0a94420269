using UnityEngine;
public class LakAnimationEvent : AnimationEvent {

    protected static GameObject _lak;
    protected static LakBehavior _lakBehavior;
    protected static Animator _animator;

    protected string _animation;

    /// <summary>
    /// Each construction overwrites the static LAK object and Animator shared by all instances, and
    /// needs an object named "LAK" in the scene.
    /// </summary>
    public LakAnimationEvent(string animation) {
        _lak = GameObject.Find("LAK");
        _animator = _lak.GetComponent<Animator>();
        _lakBehavior = _lak.GetComponent<LakBehavior>();
        _animation = animation;
    }

    public override void Run() {
        isPlayingLakAnimation = true;
        // Only "ClearMatch" is handled; any other name plays nothing.
        switch (_animation) {
            case "ClearMatch":
                //List of Lak animations : Surpise, Hmm1/2, MiddleFingerElbow, Laugh
                LakBehavior.LakAnimation anim = Algorithms.RandomEnumValue<LakBehavior.LakAnimation>();
                //if enemy is not doing attack animation, don't do an attack animation
                if (_enemyBehavior.attackCounter != _enemyBehavior.attackEvery) {
                    int i = 10;
                    // Rerolls until the default value or Laugh comes up, so it ends only on a
                    // random hit.
                    while (anim != default(LakBehavior.LakAnimation) && anim != LakBehavior.LakAnimation.Laugh) {
                        anim = Algorithms.RandomEnumValue<LakBehavior.LakAnimation>();
                        i--;
                    }
                }
                //enemy doing attack animation, don't do any other animations
                else {
                    int i = 10;
                    // Rerolls until Surprise comes up while the enemy attacks.
                    while (anim != LakBehavior.LakAnimation.Surprise) {
                        anim = Algorithms.RandomEnumValue<LakBehavior.LakAnimation>();
                        i--;
                    }
                }
                _lakBehavior.StartCoroutine(_lakBehavior.PlayLakAnimation(LakBehavior.Description(anim)));

                break;
        }
        isPlayingLakAnimation = false;
    }

}
