using UnityEngine;

/// <summary>
/// The limb a block carries, chosen when the block starts and shown as its decal.
/// </summary>
public class LimbBehavior : MonoBehaviour
{
	public StaticVariables.LimbType limb;

	void Start()
	{
		limb = (StaticVariables.LimbType)Random.Range((int)StaticVariables.LimbType.Arm, (int)StaticVariables.LimbType.Head + 1);
		// A power-up shows its own decal instead.
		if (GetComponent<Powerup>() != null)
		{
			return;
		}
		ArtHolder artHolder = GameObject.FindGameObjectWithTag("GameController").GetComponent<ArtHolder>();
		Texture[] decals = { artHolder.arm, artHolder.leg, artHolder.torso, artHolder.head };
		GetComponent<Renderer>().material.SetTexture("_DecalTex", decals[(int)limb - 1]);
	}
}
