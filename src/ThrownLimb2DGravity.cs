/*
 * Fakes depth for a thrown limb by moving it along z with a gravity-like speed. The speed starts
 * toward the camera, then reverses, and z is clamped at groundZValue. While the shared freeze flag
 * is set, the script stores the velocity and sleeps the child rigidbodies; Unfreeze wakes them and
 * restores it.
 */
using UnityEngine;

public class ThrownLimb2DGravity : MonoBehaviour {

	internal Vector3 velocity;
	private bool hasSavedVelocity;

    [SerializeField]
	internal bool hasHit;
	internal float launchSpeed = -0.04f;
	internal float zGravity = .6f;
	internal float groundZValue = 1.8f;

	private float speed;

	/// <summary>
	/// Resets state each time the object is enabled, so a pooled limb starts a fresh throw.
	/// </summary>
	void OnEnable()
	{
		
		velocity = new Vector3 (0f, 0f);
        hasSavedVelocity = false;
		speed = launchSpeed;
		hasHit = false;
	}

	internal void Unfreeze()
	{
		foreach (Rigidbody2D rb in gameObject.GetComponentsInChildren<Rigidbody2D> ()) 
		{
			rb.WakeUp ();
			rb.velocity = velocity;
		}
		hasSavedVelocity = false;
	}

	void FixedUpdate() {
		if (LimbThrowingPieceBehavior.freeze) 
		{
			if(!hasSavedVelocity)
			{
				foreach (Rigidbody2D rb in gameObject.GetComponentsInChildren<Rigidbody2D> ()) 
				{
                    // A single field holds the velocity. With several children, the last one read
                    // becomes the value Unfreeze gives to all of them.
                    velocity = rb.velocity;
					rb.Sleep();
					hasSavedVelocity = true;
				}
			}
			return;
		} 

		float x = transform.position.x;
		float y = transform.position.y;
		if (!hasHit) {
			// At a 0.02 s fixed step, speed rises by 0.012 per step. From -0.04 it turns positive
			// after four steps, and z then climbs toward 1.8.
			speed = speed + zGravity * Time.deltaTime;
			float z = transform.position.z + speed;
			if (z > groundZValue)
				z = groundZValue; 
			Vector3 pos = new Vector3 (x, y, z);
			transform.position = pos;
		} else {
			//allow the limb to fly back into the gui area. simulate this by making the limbs infront of the monster
			transform.position += new Vector3(0,0,-.044f);
		}
	}
}
