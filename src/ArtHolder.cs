/*
 * Holds scene art set in the inspector: limb prefabs and textures, tutorial and effect objects,
 * enemy variants and text prefabs. MyPoolManager finds it through the GameController tag and
 * builds its text pools from comboArray and damageArray.
 */
using UnityEngine;

public class ArtHolder : MonoBehaviour 
{
	public GameObject throwingArm;
	public GameObject throwingLeg;
	public GameObject throwingHead;
	public GameObject throwingTorso;
	
	public Texture arm;
	public Texture leg;
	public Texture torso;
	public Texture head;
	public Texture clearColorDecal;
	public Texture increasedDamageDecal;
	public Texture giantLimbDecal;
	
	public GameObject blocksInDanger;
	public GameObject pointingAnimation;
	public GameObject swipingAnimation;

	public ParticleSystem blockExplosion;

	public GameObject enemyHealthFull;
	public GameObject enemyTutorial;
	public GameObject enemyLevel1;
	public GameObject enemyLevel2;
	public GameObject enemyLevel3;
	public GameObject enemyLevel4;
	public GameObject enemyLevel5;
	public GameObject enemyLevel6;
	public GameObject enemyLevel7;
	public GameObject enemyLevel8;
	public GameObject enemyBoss;

	/// <summary>
	/// Each entry gets its own inner pool in MyPoolManager: six copies per combo prefab and fifteen
	/// per damage prefab. Array order is the index that Spawn uses.
	/// </summary>
	public GameObject[] comboArray;
	public GameObject[] damageArray;
	public GameObject lak;
	public GameObject speechBubble;

	public GameObject twoBlockBlackout;
	public GameObject totalBlackout;

	public GameObject GUIEnemyHealth;
	public ParticleSystem powerupOverlay;

	public Sprite[] enemyAngerIcons;
	
	public GameObject[] limbJournalParts;

	internal GameObject comboEffect;
}
