/*
 * A powerup that, when matched, raises BattleController.defaultComboMultiplier by 0.5. Each match
 * adds another 0.5.
 */
using UnityEngine;
using System.Collections;

public class IncreasedDamagePowerup : Powerup 
{
	// Use this for initialization
	protected void Start () {
		base.Start ();	    
		AddDecal();

	}

	public override IEnumerator OnMatch ()
	{
		BattleController.defaultComboMultiplier += 0.5f;
		yield break;
	}

	private void AddDecal()
	{
		gameObject.GetComponent<Renderer>().material.SetTexture("_DecalTex", _artHolder.increasedDamageDecal);
	}
}
