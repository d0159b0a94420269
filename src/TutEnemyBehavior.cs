/*
 * Tutorial enemy that marks tutorial sequence flags from its attack counter and after an attack;
 * each flag is only ever set to true.
 */
using System.Collections;
using UnityEngine;

public class TutEnemyBehavior : EnemyBehavior
{
	protected override void Start()
	{
		base.Start();
	}

	protected override void Update()
	{
		base.Update();

		if (Tutorial.SequenceList[16] == false)
		{
			if (attackCounter == 2)
			{
				Tutorial.SequenceList[16] = true;
				print("SequenceList[16] = true");
			}
		}

		if (Tutorial.SequenceList[19] == false)
		{
			if (attackCounter == 1)
			{
				Tutorial.SequenceList[19] = true;
				print("SequenceList[19] = true");
			}
		}
	}

	#region Enemy attack methods
	protected override IEnumerator EnemyAttackSequence()
	{
		isAttacking = true;
		
		// Waits for clearmatch logic to finish - ClearMatch()
		yield return new WaitForSeconds(.1f);
		
		// The countdown only logs once it passes zero; the loop keeps waiting until clearing and
		// gravity both stop.
		int timeout = 2000;
		while (GameLogicEvent.isClearingMatches || GravityEvent.isGravityOn)
		{
			if (timeout < 0)
				Debug.Log("GameLogicEvent.isClearingMatches || GravityEvent.isGravityOn timed out in EnemyBehavior");
			
			yield return null;
			timeout--;
		}

		print(controller);
		print(controller.GetComponent<TutBoardBehavior>());
		
		// Waits until the tutorial board finishes throwing limbs so the attack does not overlap
		// it.
		while (controller.GetComponent<TutBoardBehavior>().isThrowingLimbs)
		{
			yield return null;
		}
		
		Animator animator = gameObject.GetComponent<Animator>();
		if (animator != null)
		{
			animator.SetTrigger("Attack");
		}

		yield return new WaitForSeconds(.3f);
		yield return StartCoroutine(gameObject.GetComponent<EnemyAttackBehavior>().DoAttack());
		GamePlayScript.numEnemyAttack++;

		// attackCounter is reset to this value below, so Update later sets flag 16 when it equals
		// 2 and flag 19 when it equals 1.
		attackEvery = 5;

		ShakeBasedOnEnemyAttack(Algorithms.RandomEnumValue<EnemyBehavior.EnemyAttack>());

		StartCoroutine(screenEffects.FlashWhenHit());
		yield return new WaitForSeconds(.8f);
		
		isAttacking = false;
		attackCounter = attackEvery;
		EnemyAttackBehavior.DetachEnemyWarning();

		if (Tutorial.SequenceList[21] == false)
		{
			Tutorial.SequenceList[21] = true;
		}
	}
	#endregion
}
