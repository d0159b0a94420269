/*
 * Shows a floating warning icon for the enemy's attack. Start finds the enemy and the art holder
 * and turns the animator off. Update looks up EnemyBehavior each frame until it exists. After one
 * second it starts the bobbing coroutine once. It turns the renderer and animator on while the
 * enemy's attackCounter is 1, and turns only the animator off otherwise. UpdateIcon picks the
 * sprite from the anger icons.
 */
using UnityEngine;
using System.Collections;

public class AttackWarningBehavior : MonoBehaviour {

	EnemyBehavior enemyBehavior;
	Animator animator;
	ArtHolder artHolder;

	bool startAnim;
	float timer;

	// Use this for initialization
	void Start () {
		timer = Time.time;
		animator = gameObject.GetComponent<Animator> ();

		var enemy = GameObject.FindGameObjectWithTag ("Enemy");
		artHolder = GameObject.FindGameObjectWithTag ("GameController")
						.GetComponent<ArtHolder>();

		// Retries the lookup until EnemyBehavior exists or the counter runs out; then Update keeps
		// looking, once a frame.
		int counter = 10;
		// The loop runs at most 11 times, as counter goes from 10 down to -1, and it logs only on
		// the last try.
		while (enemy.GetComponent<EnemyBehavior>() == null && counter >= 0) {
			if(counter == 0)
				Debug.Log ("AttackWarningBehavior timed out: enemy.EnemyBehavior == null");
			enemy = GameObject.FindGameObjectWithTag ("Enemy");
			counter--;
		}
		enemyBehavior = enemy.GetComponent<EnemyBehavior> ();

		animator.enabled = false;
	}

	/// <summary>
	/// The counter is clamped to icon indexes 0 through 6. For example, -2 gives 0, 3 gives 3, and
	/// 9 gives 6, so enemyAngerIcons needs at least seven entries.
	/// </summary>
	internal void UpdateIcon(int counter) {
		if (counter <= 0)
			gameObject.GetComponent<SpriteRenderer> ().sprite = artHolder.enemyAngerIcons [0];
		else if (counter > 5)
			gameObject.GetComponent<SpriteRenderer> ().sprite = artHolder.enemyAngerIcons [6];
		else
			gameObject.GetComponent<SpriteRenderer> ().sprite = artHolder.enemyAngerIcons [counter];
	}

	// Update is called once per frame
	void Update () {
		if (enemyBehavior == null) {
			enemyBehavior = GameObject.FindGameObjectWithTag ("Enemy").GetComponent<EnemyBehavior> ();
			if (enemyBehavior == null)
				return;
		}
		bool attackCountIsOne = enemyBehavior.attackCounter == 1;
		// timer is set in Start, and startAnim makes sure only one coroutine is started, because
		// FloatingAnimation restarts itself.
		if (Time.time - timer > 1 && !startAnim) {
			StartCoroutine(FloatingAnimation());
			startAnim = true;
		}

		if (attackCountIsOne) {
			gameObject.GetComponent<Renderer>().enabled = true;
			animator.enabled = true;
		}

		// Nothing here turns the renderer off, so the icon stays visible with its animation
		// stopped.
		if (gameObject.GetComponent<Renderer>().enabled && enemyBehavior.attackCounter != 1) {
			animator.enabled = false;
		}
	}

	/// <summary>
	/// One cycle takes about 158 fixed steps, with t going up by 0.04 toward 2π. Each step offsets
	/// y by sin(t)×0.1. It resets to startPos and then starts itself again, so drift never builds
	/// up.
	/// </summary>
	IEnumerator FloatingAnimation() {
		Vector3 startPos = transform.position;
		float range = 0.1f;

		//sin function only needs [0, 2*pi] to complete one cycle.
		for (float t = 0; t <= 2 * Mathf.PI; t += 0.04f) {
			float newY = Mathf.Sin(t) * range;
			Vector3 newPos = new Vector3(startPos.x, startPos.y + newY, startPos.z);
			transform.position = newPos;
			yield return new WaitForFixedUpdate();
		}

		transform.position = startPos;
		StartCoroutine(FloatingAnimation());
	}
}
