using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Base class for enemy attacks. SetupAttack fills posnList and places warnings, and DoAttack then
/// acts on those positions.
/// </summary>
public abstract class EnemyAttackBehavior : MonoBehaviour
{

	/// <summary>
	/// Static, so every attack instance shares one list of warnings and one list of target cells;
	/// each Start clears them.
	/// </summary>
	internal static List<GameObject> blocksInDangerList;
	protected BoardBehavior boardBehavior;
	protected ArtHolder artHolder;

	internal string enemyAttackString;

	protected static List<Vector2> posnList;
	
	protected virtual void Start()
	{
		if (blocksInDangerList == null)
		{
			blocksInDangerList = new List<GameObject>();
		} else {
			blocksInDangerList.Clear();
		}

		if (posnList == null)
		{
			posnList = new List<Vector2>();
		} else {
			posnList.Clear();
		}

		artHolder = GameObject.FindGameObjectWithTag("GameController").GetComponent<ArtHolder>();
		boardBehavior = GameObject.FindGameObjectWithTag("GameController").GetComponent<BoardBehavior>();
	}
	
	public abstract void SetupAttack();	//Where the entire effect of the attack is setup
	
	/// <summary>
	/// Default attack: clears every marked block, plays effects and sounds, then queues gravity.
	/// </summary>
	public virtual IEnumerator DoAttack()				//What is used to actually destroy blocks after setup(with help of boardLogic)
	{
		while (GameLogicEvent.isClearingMatches)
		{
			yield return null;
		}	//Wait for blocks to not be cleared after a move

		GlobalQueue.Enqueue(new SoundEvent("EnemyAboutToAttackFX"), GlobalQueue.soundQueue); //Sound effect does not need to be accurately timed at all
		
		//DEATH - Destroy the blocks first
		foreach(Vector2 posn in posnList)
		{
			Transform t = boardBehavior.mainBoard[(int)posn.x, (int)posn.y];

			if (t == null)
			{
				continue;
			}
			StartCoroutine(t.gameObject.GetComponent<TopLevelBlock>().RunDestroyRoutine());
			Vector3 effectPos = new Vector3(posn.x * GamePlayGUIPlacement.blockScale + BoardBehavior.blockXOffset, posn.y * GamePlayGUIPlacement.blockScale + BoardBehavior.blockYOffset, -2.8f);
						
			StartCoroutine(MyPoolManager.PlayBlockEffect(effectPos, "enemyAttackEffect"));
		}

		

		//EFFECT - Spawn block destroy effect
		//DESTROY - Spawn block destroy effect
		foreach(Vector2 posn in posnList)
		{
			// Cells with no block get no explosion.
			if (boardBehavior.mainBoard[(int)posn.x, (int)posn.y] == null)
			{
				continue;
			}
			Vector3 destroyEffectPos = new Vector3(posn.x * GamePlayGUIPlacement.blockScale + BoardBehavior.blockXOffset, posn.y * GamePlayGUIPlacement.blockScale + BoardBehavior.blockYOffset, 0);
			StartCoroutine(MyPoolManager.PlayBlockEffect(destroyEffectPos, "blockClearExplosionEffect"));
		}
	
		//EFFECT - Wait for prefab stuff to play, also play sounds
		yield return new WaitForSeconds(0.6f);
		GlobalQueue.Enqueue(new SoundEvent("EnemyAttackFX"), GlobalQueue.soundQueue);
		GlobalQueue.Enqueue(new SoundEvent("EnemyBuzzAttackFX"), GlobalQueue.soundQueue);
		//DEATH - Wait for blocks to fall
		yield return new WaitForSeconds(0.5f);
		
		GlobalQueue.Enqueue(new DownwardGravityEvent(), GlobalQueue.gravityQueue); //Always ensure downward gravity occurs, for if an empty row or column is destroyed
		
		GlobalQueue.Enqueue(new SidewardGravityEvent(), GlobalQueue.gravityQueue);	
	}
	
	/// <summary>
	/// Places one warning decal per marked cell, raised in front of the board by a distance scaled
	/// to block size.
	/// </summary>
	public IEnumerator AttachEnemyWarning() //actually spawns the attack
	{
		foreach(Vector2 posn in posnList)
		{
			Vector3 decalPosn = new Vector3(posn.x * GamePlayGUIPlacement.blockScale + BoardBehavior.blockXOffset , posn.y * GamePlayGUIPlacement.blockScale + BoardBehavior.blockYOffset , -0.55f * GamePlayGUIPlacement.blockScale);
			GameObject decal = Instantiate(artHolder.blocksInDanger, decalPosn, Quaternion.identity) as GameObject;
			blocksInDangerList.Add(decal);
		}
		GlobalQueue.Enqueue(new SoundEvent("EnemyLockOnFX"), GlobalQueue.soundQueue);
		yield break; //Just here to satisfy many things
	}
	
	/// <summary>
	/// Removes every warning decal and clears the targets. blocksInDangerList itself is left
	/// holding the destroyed references.
	/// </summary>
	public static void DetachEnemyWarning() //actually destroys the attack
	{
		foreach(GameObject decal in blocksInDangerList)
		{
			Destroy(decal);
		}
		posnList.Clear();
	}

}
