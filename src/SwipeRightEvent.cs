using System.Collections; // this takes care of the `IEnumerator`s needed for swapping
using System.Collections.Generic;
using UnityEngine;

public class SwipeRightEvent : TutorialEvent {
	public override void Run()  {
		// The flag belongs to this instance, and each right swipe queues a new one.
		if (!swapBoolean1)
		{
			Debug.Log("Cleared all block restrictions");
			swapBoolean1 = true;
		}
	}
}
