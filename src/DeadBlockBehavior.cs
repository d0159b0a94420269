/*
 * A block that forces its limb to None every frame and sizes itself by its selection and hover
 * state.
 */
using UnityEngine;

public class DeadBlockBehavior : Regular {

	protected Vector3 defScale = new Vector3(0.2515437f,0.2515437f,0.2515437f);
	protected Vector3 hoverScale = new Vector3(0.2815437f, 0.2815437f, 0.2815437f);
	protected Vector3 selectedScale = new Vector3(0.295f, 0.295f, 0.295f);
	
	protected override void Start()
	{
		base.Start();
		// Start runs once, so the scales are multiplied by blockScale once.
		defScale *= GamePlayGUIPlacement.blockScale;
		hoverScale *= GamePlayGUIPlacement.blockScale;
		selectedScale *= GamePlayGUIPlacement.blockScale;
	}
	protected override void Update()
	{
		if(gameObject.GetComponent<LimbBehavior>().limb != StaticVariables.LimbType.None)
		{
			gameObject.GetComponent<LimbBehavior>().limb = StaticVariables.LimbType.None;
		}
		
		// Being selected wins over being hovered.
		if (select != null && select == transform) 
		{
			transform.localScale = selectedScale;
		} 
		else if (isBeingHovered) 
		{
			transform.localScale = hoverScale;
		} 
		else 
		{
			transform.localScale = defScale;
		}
	}
}
