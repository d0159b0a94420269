using UnityEngine;
using System.Collections;

/// <summary>
/// The enemy of a battle: its health, the turns counted down to its next attack, the warning one turn
/// before it and the attack on the board. The level scripts set attackEvery, difficulty, maxHealth and
/// enemyAttackString after AddComponent, so health and the counter start from them in Start.
/// </summary>
public class EnemyBehavior : MonoBehaviour
{
	/// <summary>
	/// How hard an attack hits the screen.
	/// </summary>
	public enum EnemyAttack
	{
		Low, Medium, High
	}

	public int attackEvery;
	public int attackCounter;
	public StaticVariables.EnemyDifficulty difficulty;
	public float maxHealth;
	public float health;
	public string enemyAttackString;
	public bool isAttacking;

	protected GameObject controller;
	protected ScreenEffects screenEffects;
	AttackWarningBehavior attackWarning;
	SoundManager soundManager;
	float idleTimer;

	protected virtual void Start()
	{
		health = maxHealth;
		attackCounter = attackEvery;
		controller = GameObject.FindGameObjectWithTag("GameController");
		screenEffects = Camera.main.GetComponent<ScreenEffects>();
		// The tutorial hides the warning before its enemy comes and sets the icon itself.
		GameObject warning = GameObject.Find("Warning");
		attackWarning = warning != null ? warning.GetComponent<AttackWarningBehavior>() : null;
		soundManager = GameObject.FindGameObjectWithTag("SoundManager").GetComponent<SoundManager>();
		idleTimer = Time.time;
	}

	protected virtual void Update()
	{
		// Every few seconds of battle the enemy makes its idle sound.
		if (health > 0 && Time.time - idleTimer > 8f)
		{
			idleTimer = Time.time;
			GlobalQueue.Enqueue(new SoundEvent("EnemyIdleFX"), GlobalQueue.soundQueue);
		}
	}

	/// <summary>
	/// One turn gone: the cells are marked when one turn is left, and the attack comes at zero.
	/// </summary>
	public void DecrementAttackCounter()
	{
		attackCounter--;
		if (attackWarning != null)
		{
			attackWarning.UpdateIcon(attackCounter);
		}
		if (attackCounter == 1)
		{
			GetComponent<EnemyAttackBehavior>().SetupAttack();
		}
		else if (attackCounter <= 0)
		{
			StartCoroutine(EnemyAttackSequence());
		}
	}

	public IEnumerator TakeDamage(int damage)
	{
		bool wasAlive = health > 0;
		health -= damage;
		GlobalQueue.Enqueue(new SoundEvent("EnemyGetHitFX"), GlobalQueue.soundQueue);
		GlobalQueue.Enqueue(new SoundEvent("EnemyDamageFX"), GlobalQueue.soundQueue);
		if (wasAlive && health <= 0)
		{
			soundManager.PlayEnemyDestroyFX();
		}
		else if (wasAlive)
		{
			soundManager.PlayEnemyMoanFX();
		}
		yield break;
	}

	protected virtual IEnumerator EnemyAttackSequence()
	{
		isAttacking = true;

		// Waits for the clear and the gravity of the last move, and for its limbs to land.
		yield return new WaitForSeconds(.1f);
		while (GameLogicEvent.isClearingMatches || GravityEvent.isGravityOn)
		{
			yield return null;
		}
		while (controller.GetComponent<BoardBehavior>().isThrowingLimbs)
		{
			yield return null;
		}

		GetComponent<Animator>().SetTrigger("Attack");
		yield return new WaitForSeconds(.3f);
		yield return StartCoroutine(GetComponent<EnemyAttackBehavior>().DoAttack());
		GamePlayScript.numEnemyAttack++;
		GlobalQueue.Enqueue(new SoundEvent("PlayerDamageFX"), GlobalQueue.soundQueue);

		ShakeBasedOnEnemyAttack((EnemyAttack)Mathf.Min((int)difficulty, (int)EnemyAttack.High));
		StartCoroutine(screenEffects.FlashWhenHit());
		yield return new WaitForSeconds(.8f);

		isAttacking = false;
		attackCounter = attackEvery;
		if (attackWarning != null)
		{
			attackWarning.UpdateIcon(attackCounter);
		}
		EnemyAttackBehavior.DetachEnemyWarning();
	}

	protected void ShakeBasedOnEnemyAttack(EnemyAttack attack)
	{
		screenEffects.Shake(0.1f * ((int)attack + 1), 0.012f);
	}
}
