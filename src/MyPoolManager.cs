/*
 * Keeps pools of prebuilt, inactive blocks, limb pieces, particle effects and floating text for
 * reuse. Awake creates every pool as a static list and fills it. The static Spawn overloads then
 * take the object at index 0 of the matching list and activate or play it, and the Despawn
 * overloads reset it and append it back. The string given to Despawn alone picks the list, so it
 * must match the one used in Spawn. PlayBlockEffect runs a timed spawn, placement and despawn as a
 * coroutine, and because all state is static, nothing may be spawned before this component's Awake
 * has run.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class MyPoolManager : MonoBehaviour {
	
	/// <summary>
	/// Found through the GameController tag in Awake. The lengths of its comboArray and damageArray
	/// decide how many text pools exist.
	/// </summary>
	ArtHolder artHolder;
	public GameObject cube;
	public GameObject arm;
	public GameObject leg;
	public GameObject torso;
	public GameObject head;
	public GameObject deadBlock;
	
	public ParticleSystem blockClearEffect;
	public ParticleSystem enemyAttackEffect;
	public ParticleSystem _enemyTargetEffect;
	public GameObject _blockClearExplosionEffect;
	public GameObject _blockClearRefillEffect;
	
	/// <summary>
	/// One shared instance that is not pooled: each Spawn("comboEffect") plays this same system,
	/// and each Despawn only stops it.
	/// </summary>
	internal static ParticleSystem comboEffect;
	
	/// <summary>
	/// World positions of each limb prefab's children. Every pass of the allocation loop overwrites
	/// them, so they hold the last instance's values. Each instance comes from the same prefab at
	/// the origin with no rotation, so the values fit all of them, and Despawn uses them to put
	/// moved children back.
	/// </summary>
	static internal Vector3 startArm1;
	static internal Vector3 startArm2;
	static internal Vector3 startArm3;
	
	static internal Vector3 startHead1;
	static internal Vector3 startHead2;
	
	static internal Vector3 startLeg1;
	static internal Vector3 startLeg2;
	static internal Vector3 startLeg3;
	
	static internal Vector3 startTorso1;
	static internal Vector3 startTorso2;
	
	//List for actual active block objects
	public static List<GameObject> cubeList;
	/// <summary>
	/// These lists hold only objects available to Spawn. Spawn removes from index 0 and Despawn
	/// appends, so an object is out of its list while in use, and each pool hands objects out first
	/// in, first out.
	/// </summary>
	public static List<GameObject> armList;
	public static List<GameObject> legList;
	public static List<GameObject> torsoList;
	public static List<GameObject> headList;
	public static List<GameObject> deadBlockList;

	public static List<ParticleSystem> blockClearEffectList;
	public static List<ParticleSystem> enemyAttackEffectList;
	public static List<ParticleSystem> enemyTargetEffectList;
	
	public static List<GameObject> blockClearExplosionEffectList;
	public static List<GameObject> blockClearRefillEffectList;

	/// <summary>
	/// One inner pool per prefab in ArtHolder.comboArray or damageArray, in the same order. The
	/// float passed to Spawn and Despawn picks the inner list.
	/// </summary>
	public static List< List<GameObject> > comboTextList;
	public static List< List<GameObject> > damageTextList;

	void Awake ()
	{
		// Screen aspect divided by 16:9, so it is 1.0 on a 16:9 screen; on a 4:3 screen it is
		// 1.333 / 1.778 = 0.75.
		float aspectRatio = (Screen.width * 1.0f) / (Screen.height * 1.0f) / (16.0f / 9.0f);
		
		var obj = Resources.Load("Prefabs/Particles/Combos 1 1", typeof(GameObject));
			
		comboEffect = (Instantiate(obj, new Vector3(-2.0f, -2.0f, -2.0f), Quaternion.identity) as GameObject).GetComponent<ParticleSystem>();
		
		// Vector3.Lerp clamps t to 0..1, so screens wider than 16:9 use the second point. At 0.75,
		// x = 7.9 + 0.75 × 1.3473 ≈ 8.91.
		Vector3 particleCenter = Vector3.Lerp(new Vector3(7.9f, 3.8f, -0.3524f), new Vector3(9.2473f, 5.4267f, -0.3524f), aspectRatio);
		// Stop(true) also stops child systems, so the effect stays silent until Spawn plays it.
		comboEffect.Stop(true);
		comboEffect.transform.position = particleCenter;
		comboEffect.transform.localEulerAngles = new Vector3(0.0f, 208.5f, 0.0f);
		
		cubeList = new List<GameObject>();
		armList = new List<GameObject>();
		legList = new List<GameObject>();
		torsoList = new List<GameObject>();
		headList = new List<GameObject>();
		deadBlockList = new List<GameObject>();

		blockClearEffectList = new List<ParticleSystem>();
		enemyAttackEffectList = new List<ParticleSystem>();
		enemyTargetEffectList = new List<ParticleSystem>();
		
		blockClearExplosionEffectList = new List<GameObject>();
		blockClearRefillEffectList = new List<GameObject>();
		
		comboTextList = new List<List<GameObject>>();
		damageTextList = new List<List<GameObject>>();

		// Needs an object tagged GameController that holds an ArtHolder; without one this line
		// throws and no pool is built.
		artHolder = GameObject.FindGameObjectWithTag("GameController").GetComponent<ArtHolder>();
		
		// The lists were just created, so these checks always pass and one empty inner list is
		// added per prefab. AllocateAll indexes these lists, so it must run afterwards.
		if (comboTextList.Count == 0) {
			for (int i = 0; i < artHolder.comboArray.Length; i++) {
				comboTextList.Add(new List<GameObject>());
			}
		}

		if (damageTextList.Count == 0) {
			for (int i = 0; i < artHolder.damageArray.Length; i++) {
				damageTextList.Add(new List<GameObject>());
			}
		}
		
		AllocateAll();
	}

	/*	Here's where we perform the allocations for all the prefabs in my pool manager. The idea
	 * 	is to just call these prefabs at the start so we don't have to instantiate them (creating
	 *  garbage.
	 * 
	 * 	We have to do this a few different ways, depending on if there are multiple prefabs that have
	 * 	custom properties, etc.
	*/		
	private void AllocateAll()
	{
		/*	This version doesn't require the gameobject from the list, because we don't need to assign
		 * 	anything to it directly.
		*/
		for (int i = 0; i < 72; i++)
		{
			// 72 cubes are prebuilt. Spawn("cube") throws once all 72 are out at the same time,
			// because there is no fallback.
			GameObject obj = Instantiate(cube, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
			obj.SetActive(false);
			cubeList.Add(obj);
		}
		
		/*	This version DOES require the gameobject from the list, because we need to record the start
		 * 	position for future assignment
		 */
		for (int i = 0; i < 10; i++)
		{
			// Ten of each limb kind. Despawn restores the child positions read here, which relies
			// on the arm and leg prefabs having at least three children and the torso and head
			// prefabs at least two.
			var newArm = Instantiate(arm, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
			newArm.SetActive(false);
			armList.Add (newArm);
			startArm1 = newArm.transform.GetChild(0).position;
			startArm2 = newArm.transform.GetChild(1).position;
			startArm3 = newArm.transform.GetChild(2).position;
			
			var newLeg = Instantiate(leg, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
			newLeg.SetActive(false);
			legList.Add (newLeg);
			startLeg1 = newLeg.transform.GetChild(0).position;
			startLeg2 = newLeg.transform.GetChild(1).position;
			startLeg3 = newLeg.transform.GetChild(2).position;
			
			var newTorso = Instantiate(torso, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
			newTorso.SetActive(false);
			torsoList.Add (newTorso);
			startTorso1 = newTorso.transform.GetChild(0).position;
			startTorso2 = newTorso.transform.GetChild(1).position;
			
			var newHead = Instantiate(head, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
			newHead.SetActive(false);
			headList.Add (newHead);
			startHead1 = newHead.transform.GetChild(0).position;
			startHead2 = newHead.transform.GetChild(1).position;
		}
		for (int i = 0; i < 15; i++)
		{
			// Fifteen of each block-clear effect; having more than fifteen live at once makes
			// Spawn fail.
			var newBCE = Instantiate(blockClearEffect, new Vector3(0, 0, 0), Quaternion.identity) as ParticleSystem;
			newBCE.gameObject.transform.localEulerAngles = new Vector3(0, 180, 0);
			newBCE.Stop(true);
			blockClearEffectList.Add(newBCE);
			
			var newBCEE = Instantiate(_blockClearExplosionEffect, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
			newBCEE.gameObject.transform.localEulerAngles = new Vector3(-90, 0, 0);
			
			// Legacy ParticleEmitter: turning off continuous emission keeps the effect silent, and
			// Spawn instead fires one Emit() burst per child emitter.
			foreach(ParticleEmitter em in newBCEE.GetComponentsInChildren<ParticleEmitter>()) {
				em.emit = false;
			}
			
			blockClearExplosionEffectList.Add(newBCEE);
			
			var newBCRE = Instantiate(_blockClearRefillEffect, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
			newBCRE.gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
			
			foreach(ParticleEmitter em in newBCRE.GetComponentsInChildren<ParticleEmitter>()) {
				em.emit = false;
			}
			
			blockClearRefillEffectList.Add(newBCRE);
		}
		for (int i = 0; i < 18; i++) 
		{
			// Eighteen enemy attack effects and eighteen target effects, all stopped until Spawn
			// plays them. Each attack effect is flipped about X and moved to z = -4.5.
			var newEAE = Instantiate(enemyAttackEffect, new Vector3(0, 0, 0), Quaternion.identity) as ParticleSystem;
			newEAE.transform.Rotate(new Vector3(180, 0, 0));
			Vector3 enemyAttackEffectPos = newEAE.transform.localPosition;
			newEAE.transform.localPosition = new Vector3(enemyAttackEffectPos.x, enemyAttackEffectPos.y, -4.5f);
			newEAE.Stop(true);
			enemyAttackEffectList.Add(newEAE);

			var newETE = Instantiate(_enemyTargetEffect, new Vector3(0, 0, 0), Quaternion.identity) as ParticleSystem;
			newETE.Stop(true);
			enemyTargetEffectList.Add(newETE);
		}
		
		// Fifteen copies of each damage-text prefab go into damageTextList[j], matching that
		// prefab's index in artHolder.damageArray.
		for (int j = 0; j < artHolder.damageArray.Length; j++) {
			for (int i = 0; i < 15; i++) {
				var newDT1 = Instantiate(artHolder.damageArray[j], new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
				newDT1.SetActive(false);
				if (damageTextList[j] == null) {
					damageTextList[j] = new List<GameObject>();
				}
				damageTextList[j].Add(newDT1);
			}
		}

		// Six copies per combo-text prefab, so at most six of one combo text can be shown at once.
		for (int j = 0; j < artHolder.comboArray.Length; j++) {
			for (int i = 0; i < 6; i++) {
				var newCT = Instantiate(artHolder.comboArray[j], new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
				newCT.SetActive(false);
				if (comboTextList[j] == null) {
					comboTextList[j] = new List<GameObject> ();
				}
				comboTextList[j].Add(newCT);
			}
		}
		
		// 36 dead blocks. Unlike the other pools, this one can grow, because Spawn builds a new
		// dead block when the pool is empty and Despawn appends it.
		for (int i = 0; i < 36; i++) 
		{
			var newDeadBlock = Instantiate(deadBlock, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
			newDeadBlock.SetActive(false);
			if (deadBlockList == null) {
				deadBlockList = new List<GameObject> ();
			}
			deadBlockList.Add(newDeadBlock);
			
		}
	}
	
	/// <summary>
	/// Any string not matched below, "head" included, falls to the default case and spawns a head.
	/// An emptied pool throws: the cases that index the list raise ArgumentOutOfRangeException, and
	/// the enumerator cases get a null Current and fail on its first use.
	/// </summary>
	public static GameObject	Spawn (string str)	
	{			
		var obj = comboEffect;

		switch (str) {
		case "blockClearEffect":
			var enumerator = blockClearEffectList.GetEnumerator();
			enumerator.MoveNext();
			ParticleSystem ps = enumerator.Current;
			ps.Play(true);
			blockClearEffectList.RemoveAt(0);
			return ps.gameObject;
		// The shared comboEffect is played and returned without leaving any list.
		case "comboEffect":
			comboEffect.Play(true);
			return obj.gameObject;
		case "enemyAttackEffect":
			var enumerator1 = enemyAttackEffectList.GetEnumerator();
			enumerator1.MoveNext();
			ParticleSystem ps1 = enumerator1.Current;
			ps1.Play(true);
			enemyAttackEffectList.RemoveAt(0);
			return ps1.gameObject;
		case "enemyTargetEffect":
			var enumerator2 = enemyTargetEffectList.GetEnumerator();
			enumerator2.MoveNext();
			ParticleSystem ps2 = enumerator2.Current;
			ps2.Play(true);
			enemyTargetEffectList.RemoveAt(0);
			return ps2.gameObject;
		case "blockClearExplosionEffect":
			var enumerator3 = blockClearExplosionEffectList.GetEnumerator();
			enumerator3.MoveNext();
			var bCEG = enumerator3.Current;
			
			foreach(ParticleEmitter particle in bCEG.GetComponentsInChildren<ParticleEmitter>()) {
				particle.Emit();
			}
			blockClearExplosionEffectList.RemoveAt(0);
			return (bCEG.gameObject);
		case "blockClearRefillEffect":
			var enumerator4 = blockClearRefillEffectList.GetEnumerator();
			enumerator4.MoveNext();
			var bCEG2 = enumerator4.Current;
			foreach(ParticleEmitter particle in bCEG2.GetComponentsInChildren<ParticleEmitter>()) {
				particle.Emit();
			}
			blockClearRefillEffectList.RemoveAt(0);
			
			return (bCEG2.gameObject);
		case "cube":
			var cubeObj = cubeList[0];
			cubeObj.SetActive(true);
			// The renderer is switched on at every spawn, so a cube always comes out visible,
			// whatever state it was despawned in.
			cubeObj.GetComponent<Renderer>().enabled = true;
			cubeList.RemoveAt(0);
			return cubeObj;
		case "arm":
			var armObj = armList[0];
			
			armObj.SetActive(true);
			foreach (Transform child in armObj.transform)
			{
				// Every child must carry LimbThrowingPieceBehavior, or GetComponent returns null
				// and Push throws. The same holds in the leg, torso and head cases.
				child.GetComponent<LimbThrowingPieceBehavior>().Push();
			}
			armList.RemoveAt(0);
			return armObj;
		case "leg":
			var legObj = legList[0];
			legObj.SetActive(true);
			
			foreach (Transform child in legObj.transform)
			{
				child.GetComponent<LimbThrowingPieceBehavior>().Push();
			}
			
			legList.RemoveAt(0);
			return legObj;
		case "torso":
			var torsoObj = torsoList[0];
			torsoObj.SetActive(true);
			
			foreach (Transform child in torsoObj.transform)
			{
				child.GetComponent<LimbThrowingPieceBehavior>().Push();
			}
			
			torsoList.RemoveAt(0);
			return torsoObj;
		case "deadBlock":
			// An empty dead-block pool raises ArgumentOutOfRangeException at index 0, which is
			// caught. Being static, the method then reaches the prefab through the GameObject
			// named PoolManager and builds a fresh instance, which joins the pool when it is
			// despawned.
			try {
				var deadBlockObj = deadBlockList[0];		
				deadBlockObj.SetActive(true);
				deadBlockList.RemoveAt(0);
				return deadBlockObj;
			} catch (ArgumentOutOfRangeException)
			{
				var deadBlockObj = Instantiate(GameObject.Find ("PoolManager").GetComponent<MyPoolManager>().deadBlock, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
				return deadBlockObj;
			}
		default:
		{
			var headObj = headList[0];
			headObj.SetActive(true);
			foreach (Transform child in headObj.transform)
			{
				child.GetComponent<LimbThrowingPieceBehavior>().Push();
			}
			headList.RemoveAt(0);
			return headObj;
		}
		}
	}
	
	/// <summary>
	/// damageText uses round(num) as the index and comboText uses round(num × 2), both capped at
	/// the last inner list. For example, num 3.4 gives damage pool 3, and num 1.5 gives combo pool
	/// 3. RoundToInt sends halves to the even number, so 2.5 gives 2. There is no lower cap, so a
	/// negative num throws, and so does an empty inner list.
	/// </summary>
	public static GameObject	Spawn (string str, float num)	
	{			
		int index;

		switch (str) {
		case "damageText":
			index = Mathf.RoundToInt(num);
			if (index > (damageTextList.Count - 1)) {
				index = damageTextList.Count - 1;
			}
			var damageTextObj = damageTextList[index][0];
			damageTextObj.SetActive(true);
			damageTextList[index].RemoveAt(0);
			return damageTextObj;
		case "comboText":
			index = Mathf.RoundToInt(num * 2.0f);
			if (index > (comboTextList.Count - 1)) {
				index = comboTextList.Count - 1;
			}

			var comboTextObj = comboTextList[index][0];
			comboTextObj.SetActive(true);
			comboTextList[index].RemoveAt(0);
			return comboTextObj;
		default:
			throw new Exception("Incorrect string or float entered to Spawn");
		}
	}
	
	/// <summary>
	/// The string decides which pool receives obj, so it must name the kind obj was spawned as. Any
	/// unmatched string sends obj to the head pool and resets it as a head.
	/// </summary>
	public static void Despawn (GameObject obj, string str)
	{
		if (str == "blockClearEffect") {
			var particle = obj.GetComponent<ParticleSystem>();
			particle.Stop(true);
			blockClearEffectList.Add(particle);
		} else if (str == "comboEffect") {
			comboEffect.Stop(true);
		} else if (str == "enemyAttackEffect") {
			var particle = obj.GetComponent<ParticleSystem>();
			particle.Stop(true);
			enemyAttackEffectList.Add(particle);
		} else if (str == "enemyTargetEffect") {
			var particle = obj.GetComponent<ParticleSystem>();
			particle.Stop(true);
			enemyTargetEffectList.Add(particle);
		} else if (str == "blockClearExplosionEffect") {
			foreach(ParticleEmitter particle in obj.GetComponentsInChildren<ParticleEmitter>()) {
				particle.emit = false;
			}
			
			blockClearExplosionEffectList.Add(obj);
		} else if (str == "blockClearRefillEffect") {
			foreach(ParticleEmitter particle in obj.GetComponentsInChildren<ParticleEmitter>()) {
				particle.emit = false;
			}
			
			blockClearRefillEffectList.Add(obj);
		} else if (str == "cube") {
			
			// Every TopLevelBlock and LimbBehavior on the object is destroyed, and Destroy takes
			// effect after the current Update loop rather than at once.
			foreach(TopLevelBlock script in obj.GetComponents<TopLevelBlock>()) {
				Destroy(script);
			}
			foreach(LimbBehavior script in obj.GetComponents<LimbBehavior>()) {
				Destroy(script);
			}
			
			
			// Need to reset the position so that we don't have there being any hindrances.
			obj.transform.position = new Vector3(0, 0, 0);
			obj.SetActive(false);
			cubeList.Add(obj);
		} else if (str == "arm") {
			// The root goes back to the origin first, so setting each child's world position to
			// its recorded start restores the layout the object had when it was built.
			obj.transform.position = new Vector3(0, 0, 0);
			obj.transform.GetChild(0).position = startArm1;
			obj.transform.GetChild(1).position = startArm2;
			obj.transform.GetChild(2).position = startArm3;
			obj.SetActive(false);
			armList.Add(obj);
		} else if (str == "leg") {
			obj.transform.position = new Vector3(0, 0, 0);
			obj.transform.GetChild(0).position = startLeg1;
			obj.transform.GetChild(1).position = startLeg2;
			obj.transform.GetChild(2).position = startLeg3;
			obj.SetActive(false);
			legList.Add(obj);
		} else if (str == "torso") {
			obj.transform.position = new Vector3(0, 0, 0);
			obj.transform.GetChild(0).position = startTorso1;
			obj.transform.GetChild(1).position = startTorso2;
			obj.SetActive(false);
			torsoList.Add(obj);
		} else if (str == "deadBlock") {
			
			foreach(TopLevelBlock script in obj.GetComponents<TopLevelBlock>()) {
				Destroy(script);
			}
			foreach(LimbBehavior script in obj.GetComponents<LimbBehavior>()) {
				Destroy(script);
			}
			
			obj.transform.position = new Vector3(0, 0, 0);
			obj.SetActive(false);
			deadBlockList.Add(obj);
		} else {
			obj.transform.position = new Vector3(0, 0, 0);
			obj.transform.GetChild(0).position = startHead1;
			obj.transform.GetChild(1).position = startHead2;
			obj.SetActive(false);
			headList.Add(obj);
		}
 	}
	
	/// <summary>
	/// Needs the same str and num as the matching Spawn, since the index is computed the same way
	/// and the object goes back to that inner list. Any other str does nothing, which leaves obj
	/// active and outside every pool.
	/// </summary>
	public static void Despawn (GameObject obj, string str, float num)	
	{	
		switch (str) {
		case "damageText":
			int index = Mathf.RoundToInt (num);
			if (index > (damageTextList.Count - 1)) {
				index = damageTextList.Count - 1;
			}
			damageTextList[index].Add(obj);
			obj.transform.position = new Vector3(0, 0, 0);
			obj.SetActive(false);
			break;
		case "comboText":
			index = Mathf.RoundToInt(num * 2.0f);
			if (index > (comboTextList.Count - 1)) {
				index = comboTextList.Count - 1;
			}
			comboTextList[index].Add(obj);
			obj.transform.position = new Vector3(0, 0, 0);
			obj.SetActive(false);
			break;
		}
	}
	
	/// <summary>
	/// Being static, this coroutine has to be run through StartCoroutine on some MonoBehaviour.
	/// Most branches wait, spawn the named effect at playPos, wait 0.7 s and then despawn it.
	/// comboEffect ignores playPos and plays for 2 s, and an unmatched string ends the coroutine at
	/// once.
	/// </summary>
	public static IEnumerator PlayBlockEffect (Vector3 playPos, string particleString)
	{
		if (particleString == "blockClearEffect") {
			yield return new WaitForSeconds(0.9f);
			
			var ps = Spawn ("blockClearEffect").GetComponent<ParticleSystem>();
			// Block-clear effects sit 1.5 units further along z than playPos.
			ps.transform.position = playPos + new Vector3(0, 0, 1.5f);
			
			yield return new WaitForSeconds (0.7f);
			Despawn (ps.gameObject, "blockClearEffect");
		} else if (particleString == "comboEffect") {
			Debug.Log ("Playing comboEffect");
			var ps = Spawn ("comboEffect").GetComponent<ParticleSystem>();
			yield return new WaitForSeconds (2.0f);
			Despawn (ps.gameObject, "comboEffect");
		} else if (particleString == "enemyAttackEffect") {
			yield return new WaitForSeconds(0.2f);
			var ps = Spawn ("enemyAttackEffect").GetComponent<ParticleSystem>();
			ps.transform.position = playPos;
			yield return new WaitForSeconds (0.7f);
			Despawn (ps.gameObject, "enemyAttackEffect");
		} else if (particleString == "enemyTargetEffect") {
			yield return new WaitForSeconds(0.2f);
			var ps = Spawn ("enemyTargetEffect").GetComponent<ParticleSystem>();
			ps.transform.position = playPos;
			yield return new WaitForSeconds (0.7f);
			Despawn (ps.gameObject, "enemyTargetEffect");
		} else if (particleString == "blockClearExplosionEffect") {
			yield return new WaitForSeconds(0.9f);
			var go = Spawn("blockClearExplosionEffect");
			go.transform.position = playPos;
			yield return new WaitForSeconds (0.7f);
			Despawn(go.gameObject, "blockClearExplosionEffect");
		} else if (particleString == "blockClearRefillEffect") {
			// If no GUILimbCount object exists, the coroutine ends without spawning anything.
			if (GameObject.Find("GUILimbCount") != null) {
				yield return new WaitForSeconds(0.9f);
				var go = Spawn("blockClearRefillEffect");
				go.transform.position = playPos;
				float t = 0;
				// t climbs from 0 in steps of 0.0225 until it passes π/2 (≈ 1.5708), giving 70
				// passes. Each pass moves the effect sin(t) of the remaining way to
				// LimbCountParticleEndPos: the first pass (sin 0 = 0) stays put, and the last (sin
				// 1.5525 ≈ 0.9998) all but arrives. The target is looked up by name on every pass
				// and must exist, and each pass waits about 1/60 s.
				while (t <= Mathf.PI / 2.0f) {
					Vector3 pos = Vector3.Lerp(go.gameObject.transform.position, GameObject.Find("LimbCountParticleEndPos").transform.position, Mathf.Sin(t));
					t += 0.0225f;
					go.transform.position = pos;
					yield return new WaitForSeconds(0.01666f);
				}
				yield return new WaitForSeconds (0.7f);
				Despawn(go.gameObject, "blockClearRefillEffect");
			}
		}
	}
}
