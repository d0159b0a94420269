/*
 * Resolves a tutorial match: picks the best matched combo, records its name, copies the combo's
 * limbs into the shared throw list, starts the enemy's damage coroutine and returns the damage.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutBattleController : BattleController
{

	public override int OnMatch ()
	{
		List<string> matchedCombos = ReturnMatchedComboNames ();
		string bestComboString = ReturnBestCombo (matchedCombos);
		comboNameString = bestComboString;
		
		int totalDamage = GetTotalPlayerDamage (bestComboString);
		
		List<StaticVariables.LimbType> throwLimbList = new List<StaticVariables.LimbType> ();
		foreach (StaticVariables.LimbType limb in lastCombo) {
			ClearMatchesEvent.throwLimbList.Add (limb);
		}

		StartCoroutine (enemyBehavior.TakeDamage (totalDamage));	

		//does not clear throwLimbList
		lastCombo.Clear ();

		Debug.Log ("TOTAL DAMAGE DEALT: " + totalDamage);
		return totalDamage;
	}


}
