using System.Collections; // this takes care of the `IEnumerator`s needed for swapping
using System.Collections.Generic;
using UnityEngine;

public class TutMatchMadeEvent : TutorialEvent {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// Sets step 11; the flag is per instance, and ClearMatch queues a fresh event per match.
	/// </summary>
	public override void Run() {
		if (!matchBoolean2)
		{
			Debug.Log("sequenceList[11] is now true");
			base.Run(); // puts what it is going to do in a global queue
			matchBoolean2 = true;
			Tutorial.SequenceList[11] = true;
		}
		
	}
}
