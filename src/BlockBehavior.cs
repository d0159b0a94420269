using UnityEngine;

/// <summary>
/// Generic behavior that all blocks will have. Overriding of the genric Start and Update is required and encouraged
/// </summary>
public abstract class BlockBehavior : TopLevelBlock
{

	/// <summary>
	/// Protected so only subclasses can create it.
	/// </summary>
	protected BlockBehavior(){}
	
	
}
