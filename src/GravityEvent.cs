/*
 * The abstract base for gravity events. isGravityOn is one static flag shared by all of them. Each
 * instance looks up BlockGravities when it is built.
 */
using UnityEngine;

public abstract class GravityEvent : GameLogicEvent 
{
	internal static bool isGravityOn = false;
	protected BlockGravities _blockGravities = GameObject.FindGameObjectWithTag("GameController").GetComponent<BlockGravities>();

	public abstract override void Run();
}
