/*
 * A gravity event whose Run hands the work to BlockGravities' downward pass.
 */
using UnityEngine;

public class DownwardGravityEvent : GravityEvent 
{
	public float blockAcceleration = 2 * 0.001f;
	internal float acc = 20 * 0.001f;
	public float maxSpeed = 0.25f;

	public override void Run()
	{
		_blockGravities.DownwardGravityEventRun ();
	}
}
