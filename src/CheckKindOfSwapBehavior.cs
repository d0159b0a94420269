using UnityEngine;
using System.Collections;

public class CheckKindOfSwapBehavior : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Only the newest checker survives; each older one it removes is counted as a non-match.
		var fish = gameObject.GetComponents<CheckKindOfSwapBehavior>();
		if (fish.Length > 1) {
			for (int i = 0; i < fish.Length; i++) {
				if(fish[i] != this)
				{
					GamePlayScript.numSwapNonMatch++;
					Destroy(fish[i]);
				}

			}
		}
		StartCoroutine (Run ());
	}
	
	//big kludgy way of doing it okay after 4 seconds we know if the swap actually triggers a match or not.
	internal IEnumerator Run()
	{
		var startTime = Time.time;
		// Waits up to 4 seconds; any pending clear in that time counts as a match, otherwise it is
		// counted as a non-match when the time runs out.
		while (Time.time - startTime<4) 
		{
			if(CheckBoardMatchEvent.clearMatchList.Count > 0)
			{
				GamePlayScript.numSwapMatch++;
				Destroy(this);
			}
			yield return null;
		}
		GamePlayScript.numSwapNonMatch++;
		Destroy (this);
	}
	
}
