/*
 * The abstract base for input events; each subclass must supply Run.
 */
using UnityEngine;

public abstract class InputEvent : GameEvent
{
	public abstract override void Run();

}
