using System.Collections; // takes care of `IEnumerator`
using System.Collections.Generic;
using UnityEngine;
using LitJson;

/// <summary>
/// Base of tutorial events; Run does nothing and each flag lives per instance.
/// </summary>
public class TutorialEvent : GameEvent {
	// using sequenceList and turning events on and off with boolean flags.
	//note that it turns them on and off with a SEPARATE flag
	protected bool swapBoolean1 = false;
	protected bool matchBoolean2 = false;
	protected bool fullBarBoolean3 = false;
	
	public override void Run() {
		
	}
}
