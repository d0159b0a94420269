using UnityEngine;
//This event fires after a swap just to check the results
//of the swap
public class CheckForResultOfSwapEvent : GameLogicEvent 
{

	/// <summary>
	/// Adds a checker component; duplicates are resolved in the checker's own Start.
	/// </summary>
	public override void Run(){
		_boardBehavior.gameObject.AddComponent<CheckKindOfSwapBehavior>();
	}
}
