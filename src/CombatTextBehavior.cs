using UnityEngine;
using System.Collections;

/// <summary>
/// The damage numbers: one from the "damageText" pool for each thrown limb, risen over the enemy, then
/// given back.
/// </summary>
public class CombatTextBehavior : MonoBehaviour
{
	public Vector3 enemyPos;

	void Start()
	{
		enemyPos = GameObject.FindGameObjectWithTag("Enemy").transform.position;
	}

	public IEnumerator CombatDamageText(float damage)
	{
		// The number shows as the limb reaches the enemy.
		yield return new WaitForSeconds(1f);
		GameObject text = MyPoolManager.Spawn("damageText", damage);
		text.transform.position = enemyPos + new Vector3(Random.Range(-0.5f, 0.5f), 1f, -3f);
		for (float start = Time.time; Time.time - start < 1f; )
		{
			text.transform.position += new Vector3(0, 0.02f, 0);
			yield return null;
		}
		MyPoolManager.Despawn(text, "damageText", damage);
	}
}
