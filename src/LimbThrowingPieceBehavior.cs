using UnityEngine;

/// <summary>
/// A piece of a thrown limb: pushed towards the enemy, it tells the limb's ThrownLimb2DGravity when it
/// has reached the enemy. While freeze is set (the game is paused) ThrownLimb2DGravity holds the pieces.
/// </summary>
public class LimbThrowingPieceBehavior : MonoBehaviour
{
	public static bool freeze;

	public bool shouldPush = true;

	public void Push()
	{
		Push(new Vector2(Random.Range(1.2f, 1.6f), Random.Range(0.8f, 1.2f)), 5);
	}

	public void Push(Vector2 direction, int force)
	{
		if (!shouldPush)
		{
			return;
		}
		Rigidbody2D body = GetComponent<Rigidbody2D>();
		body.velocity = Vector2.zero;
		body.AddForce(direction * force, ForceMode2D.Impulse);
	}

	void FixedUpdate()
	{
		GameObject enemy = GameObject.FindGameObjectWithTag("Enemy");
		ThrownLimb2DGravity limb = transform.parent != null ? transform.parent.GetComponent<ThrownLimb2DGravity>() : null;
		if (limb != null && enemy != null && transform.position.x >= enemy.transform.position.x)
		{
			limb.hasHit = true;
		}
	}
}
