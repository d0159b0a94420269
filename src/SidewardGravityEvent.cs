/*
 * A gravity event whose Run hands the work to BlockGravities' sideward pass.
 */
using UnityEngine;

public class SidewardGravityEvent : GravityEvent
{
	public float blockAcceleration;
	internal float acc;
	public float maxSpeed;

	public override void Run()
	{
		_blockGravities.SidewardGravityEventRun ();
	}
}
