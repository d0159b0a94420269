using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TouchInput : MonoBehaviour {
    #region fields
    public float minSwipeDist = 14.0f;
    public float maxSwipeTime = 2.0f;
    private float startTime;
    private Vector2 startPos;
    #endregion

    //coroutine: swipe won't be accepted for a short time after previous swipe
	internal bool acceptSwipe=true;

	internal BoardBehavior boardBehavior;

	// Use this for initialization
	void Start () {
	}
	// Update is called once per frame
	void Update () {
    }

    /// <summary>
    /// Blocks swipes for 0.4 seconds after one is taken.
    /// </summary>
    private IEnumerator SwipeTimer() {
		this.acceptSwipe = false;
        yield return new WaitForSeconds(0.4f);
		this.acceptSwipe = true;
    }
}
