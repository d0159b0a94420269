// The host's battle scenes (GamePlayScreen and TutorialScene) and the prefabs they use, built as the menu scenes
// are: the objects the battle scripts look up, with the components and inspector values they read, and blank art.
using System;
using System.Linq;
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>
		/// There are twelve enemy prefabs, each registered under Prefabs/Enemies/ plus its name.
		/// </summary>
		static readonly string[] enemies = { "BigZombie", "SpiderBat", "Spiderman", "MermaidRed", "AlphaPigBlue", "BigZombieGreen", "SpidermanPurple",
			"BigBossGuy", "AlphaPig", "Mermaid", "HoverHead", "Minotaur" };

		/// <summary>The prefabs and art that scripts load from Resources.</summary>
		public static void RegisterAssets ()
		{
			// Everything is made inside one MakeAsset call and stored in Resources.assets by load
			// path, so scripts that load those paths get these objects. The 0 returned only gives
			// the lambda a result and is discarded.
			Player.MakeAsset (() => {
				foreach (string enemy in enemies)
					Resources.assets ["Prefabs/Enemies/" + enemy] = Obj (enemy, "Enemy", typeof (SpriteRenderer), typeof (Animator));
				Resources.assets ["Prefabs/Particles/Combos 1 1"] = Obj ("Combos 1 1", null, typeof (ParticleSystem));
				Resources.assets ["Prefabs/Particles/Combo_Connections"] = Obj ("Combo_Connections", null, typeof (ParticleSystem));
				// The sound clips and fonts are blanks named after their file.
				foreach (string clip in new[] { "alarm_enemyabouttoattack1", "sfx_lockon1", "sfx_lockon1(2)" })
					Resources.assets ["Audio Assets/Game SFX/" + clip] = Blank<AudioClip> (clip);
				foreach (string font in new[] { "Another_ 4x3 (1)", "Another_ 4x3 (1) Journal" })
					Resources.assets ["Art Assets/Fonts/" + font] = Blank<Font> (font);
				return 0;
			});
		}

		/// <summary>
		/// Unlike Obj followed by a one-argument SetParent in Scenes.cs, the child keeps its local
		/// position, rotation and scale, because worldPositionStays is false.
		/// </summary>
		static GameObject Child (GameObject parent, string name, string tag, params Type[] components)
		{
			GameObject g = Obj (name, tag, components);
			g.transform.SetParent (parent.transform, false);
			return g;
		}

		/// <summary>A thrown limb: its pieces fly under 2D physics.</summary>
		static GameObject Limb (string name, int pieces)
		{
			// Limb ("Arm", 3) gives a ThrownLimb-tagged Arm with children Arm piece 0 to Arm piece
			// 2, each with a SpriteRenderer, a Rigidbody2D and a LimbThrowingPieceBehavior.
			GameObject limb = Obj (name, "ThrownLimb", typeof (ThrownLimb2DGravity));
			for (int i = 0; i < pieces; i++) Child (limb, name + " piece " + i, null, typeof (SpriteRenderer), typeof (Rigidbody2D), typeof (LimbThrowingPieceBehavior));
			return limb;
		}

		static void Battle (bool tutorial)
		{
			// ScreenEffects is added directly rather than through Obj, so Fill gives it no blank
			// art.
			Camera ().AddComponent<ScreenEffects> ();
			GameObject flash = Obj ("Flash", null, typeof (GUITexture));
			// Find returns the first active object named Main Camera, which is the one just made
			// unless another object of that name is active.
			ScreenEffects effects = GameObject.Find ("Main Camera").GetComponent<ScreenEffects> ();
			effects.guiTextureObject = flash;
			effects.degreeIncrement = 0.5f;
			effects.endAlpha = 0.5f;

			// One GameController object carries the board, the controller and the helper scripts.
			// The tutorial swaps in TutBoardBehavior and TutBattleController and keeps the rest
			// the same.
			GameObject controller = Obj ("GameController", "GameController",
				tutorial ? typeof (TutBoardBehavior) : typeof (BoardBehavior), tutorial ? typeof (TutBattleController) : typeof (BattleController),
				typeof (ArtHolder), typeof (BlockGravities), typeof (GlobalQueue), typeof (ComboNameToPrefabMap), typeof (SpawnThrownLimb),
				typeof (CombatTextBehavior), typeof (GamePlayScript), typeof (Algorithms));
			// The win component is added with AddComponent, not through Obj, so it gets no blank
			// art. Each version gets its own WinStar object.
			if (tutorial) controller.AddComponent<AfterFirstWinSequence> ().winStar = Obj ("WinStar", null, typeof (SpriteRenderer));
			else controller.AddComponent<WinLoseBehavior> ().winStar = Obj ("WinStar", null, typeof (SpriteRenderer));
			controller.GetComponent<BlockGravities> ().blockAcceleration = 0.02f;
			// ArtPrefabs fills the ArtHolder and ComboNameToPrefabMap, so it runs only after the
			// controller already has those components.
			Player.MakeAsset (() => ArtPrefabs (controller.GetComponent<ArtHolder> (), controller.GetComponent<ComboNameToPrefabMap> ()));

			// The pool object has only its Transform; MyPoolManager is added next, so the lambda
			// below can fill it through the captured variable.
			GameObject pool = Obj ("PoolManager", null);
			MyPoolManager pools = pool.AddComponent<MyPoolManager> ();
			Player.MakeAsset (() => {
				// The live and dead block prefabs are both tagged Block, each with a MeshRenderer
				// and a BoxCollider.
				pools.cube = Obj ("Cube", "Block", typeof (MeshRenderer), typeof (BoxCollider));
				pools.deadBlock = Obj ("DeadBlock", "Block", typeof (MeshRenderer), typeof (BoxCollider));
				// Arms and legs have three pieces; the torso and head have two.
				pools.arm = Limb ("Arm", 3);
				pools.leg = Limb ("Leg", 3);
				pools.torso = Limb ("Torso", 2);
				pools.head = Limb ("Head", 2);
				pools.blockClearEffect = Obj ("BlockClearEffect", null, typeof (ParticleSystem)).GetComponent<ParticleSystem> ();
				pools.enemyAttackEffect = Obj ("EnemyAttackEffect", null, typeof (ParticleSystem)).GetComponent<ParticleSystem> ();
				pools._enemyTargetEffect = Obj ("EnemyTargetEffect", null, typeof (ParticleSystem)).GetComponent<ParticleSystem> ();
				// The two ParticleEmitter effects are stored as whole GameObjects; the three
				// effects above are stored as their ParticleSystem.
				pools._blockClearExplosionEffect = Obj ("BlockClearExplosionEffect", null, typeof (ParticleEmitter));
				pools._blockClearRefillEffect = Obj ("BlockClearRefillEffect", null, typeof (ParticleEmitter));
				return 0;
			});

			GameObject gui = Obj ("GUI", null, typeof (GamePlayGUIPlacement));
			Child (gui, "GUIGridUnderlay", "GUIUnderlay", typeof (SpriteRenderer));
			Child (gui, "GUIBorder", "GUIBorder", typeof (SpriteRenderer));
			Child (gui, "GUIEnemyHealth", null, typeof (SpriteRenderer));
			GameObject limbCount = Child (gui, "GUILimbCount", null, typeof (SpriteRenderer));
			// This is two levels deep: LimbCountFill sits under LimbCountFillParent, which sits
			// under GUILimbCount.
			Child (Child (limbCount, "LimbCountFillParent", null), "LimbCountFill", null, typeof (MeshRenderer));
			// An empty marker child that holds only a position.
			Child (limbCount, "LimbCountParticleEndPos", null);
			Child (gui, "GUIButtons", null);

			GameObject warning = Obj ("Warning", null, typeof (AttackWarningBehavior), typeof (Animator), typeof (SpriteRenderer));
			// The warning starts with its sprite hidden.
			warning.GetComponent<SpriteRenderer> ().enabled = false;
			GameObject info = Obj ("InfoWindow", "InfoWindow", typeof (BoxCollider), typeof (GameInfoWindow));
			info.transform.position = new Vector3 (10f, 7.5f, 0);
			// The info window gets three TextMesh children for its texts, then ten example
			// sprites.
			foreach (string text in new[] { "EnemyTitle", "AttackText", "AttackInfoText" }) Child (info, text, null, typeof (TextMesh));
			foreach (string example in new[] { "DeadBlocksExample", "ClearRowExample", "ClearSquareExample", "ClearSquare3Example", "PowerupExample",
				"SawToothExample", "ClearCrossExample", "ClearColumnExample", "ClearRandomExample", "ClearHellaRandom" })
				Child (info, example, null, typeof (SpriteRenderer));

			Obj ("Pause_Icon", null, typeof (SpriteRenderer), typeof (BoxCollider), typeof (PauseButtonScript)).transform.position = new Vector3 (-1f, 7.5f, 0);
			// The scene's LAK has its LAKText as a child, while the journal scene keeps LAKText at
			// the root.
			GameObject lak = Obj ("LAK", "LAK", typeof (SpriteRenderer), typeof (Animator), typeof (LakBehavior));
			lak.transform.position = new Vector3 (-2f, 1f, 0);
			Child (lak, "LAKText", null, typeof (TextMesh), typeof (MeshRenderer));
			if (tutorial) {
				// In the tutorial a root LakText exists beside the child LAKText. Name comparison
				// is case-sensitive, so Find tells them apart.
				Obj ("LakText", null, typeof (TextMesh), typeof (MeshRenderer));
				Obj ("Text", null, typeof (RectTransform), typeof (UnityEngine.UI.Text));
				Obj ("AngryScale", null, typeof (SpriteRenderer));
				// Here the object named Speech_Bubble carries the SpeechBubble tag, while in the
				// journal scene the object named SpeechBubble does.
				Obj ("Speech_Bubble", "SpeechBubble", typeof (SpriteRenderer));
				Obj ("Image", null, typeof (RectTransform), typeof (UnityEngine.UI.Image));
				// The tutorial uses TutSwipeManager in place of SwipeManager.
				Obj ("TutSwipeManager", null, typeof (TutSwipeManager));
			} else {
				Obj ("SwipeManager", null, typeof (SwipeManager));
			}
			// InitLevel is made last, after every other object of the scene already exists.
			Obj ("InitLevel", null, typeof (InitLevel));
		}

		/// <summary>
		/// This is called inside MakeAsset, so everything it builds is prefab art; it returns 0
		/// only to give that call a result.
		/// </summary>
		static int ArtPrefabs (ArtHolder art, ComboNameToPrefabMap combos)
		{
			art.throwingArm = Limb ("ThrowingArm", 3);
			art.throwingLeg = Limb ("ThrowingLeg", 3);
			art.throwingTorso = Limb ("ThrowingTorso", 2);
			art.throwingHead = Limb ("ThrowingHead", 2);
			// There are forty damage numbers. Entry i shows the text of i, so damageArray[7] reads
			// 7.
			art.damageArray = Enumerable.Range (0, 40).Select (i => {
				GameObject number = Obj ("Damage " + i, null, typeof (TextMesh));
				number.GetComponent<TextMesh> ().text = i.ToString ();
				return number;
			}).ToArray ();
			// Names use i / 2 as a float, so entries 0, 1, 3 and 9 are named Combo x0, Combo x0.5,
			// Combo x1.5 and Combo x4.5. The decimal sign follows the current culture.
			art.comboArray = Enumerable.Range (0, 10).Select (i => Obj ("Combo x" + i / 2f, null, typeof (TextMesh))).ToArray ();
			art.limbJournalParts = Enumerable.Range (0, 10).Select (i => Obj ("Journal part " + i, null, typeof (SpriteRenderer))).ToArray ();
			art.blocksInDanger = Obj ("BlockInDanger", "BlockWarning", typeof (SpriteRenderer));
			art.powerupOverlay = Obj ("PowerupOverlay", null, typeof (ParticleSystem)).GetComponent<ParticleSystem> ();
			// The ArtHolder gets a LAK of its own, separate from the scene's LAK, with the same
			// components and a LAKText child.
			art.lak = Obj ("LAK", "LAK", typeof (SpriteRenderer), typeof (Animator), typeof (LakBehavior));
			Child (art.lak, "LAKText", null, typeof (TextMesh), typeof (MeshRenderer));
			// The pointing and swiping animations share the PointingAnimation tag.
			art.pointingAnimation = Obj ("PointingAnimation", "PointingAnimation", typeof (SpriteRenderer));
			art.swipingAnimation = Obj ("SwipingAnimation", "PointingAnimation", typeof (SpriteRenderer));
			art.totalBlackout = Obj ("TotalBlackout", null, typeof (SpriteRenderer));
			art.twoBlockBlackout = Obj ("TwoBlockBlackout", null, typeof (SpriteRenderer));
			art.speechBubble = Obj ("SpeechBubble", "SpeechBubble", typeof (SpriteRenderer));
			art.GUIEnemyHealth = Obj ("GUIEnemyHealth", null, typeof (SpriteRenderer));
			// Both combo arrays come from one snapshot of the dictionary keys, so stringArray[i]
			// and prefabArray[i] always name the same combo. The map gets only what the dictionary
			// holds when this runs, and an empty dictionary gives two empty arrays.
			string[] names = StaticVariables.comboDictionary.Keys.ToArray ();
			combos.stringArray = names;
			combos.prefabArray = names.Select (n => {
				GameObject combo = Obj (n, null, typeof (TextMesh));
				// Each combo prefab is named by its key, shows the entry's comboName and has a
				// "<key> limb" child with a SpriteRenderer and a Rigidbody2D.
				combo.GetComponent<TextMesh> ().text = StaticVariables.comboDictionary [n].comboName;
				Child (combo, n + " limb", null, typeof (SpriteRenderer), typeof (Rigidbody2D));
				return combo;
			}).ToArray ();
			return 0;
		}
	}
}
