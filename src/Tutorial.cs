/*
 * Runs a scripted tutorial level as one chain of coroutines. Awake creates the enemy and a block
 * spawner that limits spawning. Start lays out the character, speech bubble, pointers and text for
 * the current screen aspect, fills the subtitles array and the shared SequenceList flags, then
 * starts StartTutorial, which runs LakIntro and TutorialSequence1 through 6 strictly in order.
 * Each step shows a line through DisplayDialogue and advances the static subtitlePointer, while
 * the static SwipeEvent flags and the board's block restrictions limit what the player may do.
 * Several steps block until a SequenceList entry turns true, which this class only reads. The last
 * step swaps in a refilling spawner and adds WinLoseBehavior.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Linq;

public class Tutorial : AbstractLevel {
	/// <summary>
	/// Delay before DisplayDialogue starts polling its continue condition, and the pause between
	/// consecutive dialogue lines.
	/// </summary>
	private const float WAIT_SECONDS_PREVENT_DOUBLE_TAP = 0.3f;

	/// <summary>
	/// Pause after each line in TutorialSequence6, where lines advance without waiting for input.
	/// </summary>
	private const float WAIT_SECONDS_LAK_TALKING = 1f;


	/// <summary>
	/// Depth used for the LAK object both at its first spot and in lak2Pos.
	/// </summary>
	private float lakZ = -1.333f;

	private float spBubbleZ = -2f;

	/// <summary>
	/// Edge-detection state for WaitForClick. It is true once a touch has already been reported and
	/// stays true until every finger is lifted.
	/// </summary>
	private static bool isClickedStop = false;

	private static bool isCurTouchingDown = false;


	/// <summary>
	/// Enum values fall in the same 0–33 range as the subtitles and SequenceList indices.
	/// </summary>
	public enum TutorialMessage {
		TUT_COLLECT_3_LIMBS = 10,
		TUT_MATCH_3_LIMBS = 11,
		TUT_COLLECTED_LIMBS_NOW_EXPLAIN_LIMBS_ON_BLOCKS = 12,
		TUT_SWIPE_TO_EMPTY_BLOCK_EVENT = 25,
		TUT_EXPLAIN_LIMBS_BAR= 30,
		TUT_LAK_COMES_TO_REFILL_BOARD=31
	}


	/// <summary>
	/// Both fields are set to "no" in Start and to "yes" when TutorialSequence1 and
	/// TutorialSequence4 finish, respectively.
	/// </summary>
	public string Mixpanel_tutorialSequence1Completed;
	public string Mixpanel_tutorialSequence4Completed;


	private EnemyBehavior enemyBehavior;

	private Vector3 enemySpawnPos;

	// All subtitles used in single scene
	internal string[] subtitles;


	/// <summary>
	/// Static, so it is computed once, when the class is first used. A 1080‑pixel‑high screen gives
	/// (int)(1080 * 0.075) = 81.
	/// </summary>
	private static int defaultTextSize = (int)(Screen.height * 0.075f);


	// subtitlePointer represents which string (of the subtitles array) to display. 
	static  internal int subtitlePointer;

	/// <summary>
	/// Scene objects found in Start by tag and shown or hidden by each tutorial sequence.
	/// </summary>
	internal GameObject spBubble;
	internal GameObject infoWindow;


	private GameObject swipingAnimation;
	private GameObject pointingAnimation;
	private GameObject totalBlackout;

	/// <summary>
	/// Static and internal, so other components can read it. Start resets it to false on every
	/// load.
	/// </summary>
	internal static bool limbBarInPlay = false;
	private GameObject guiLimbBar;

	private GameObject angryIcons;
	private Vector3 angryIconsPos;
	/// <summary>
	/// Copied from GamePlayGUIPlacement.factor4By3 and used as the weight in many Mathf.Lerp calls.
	/// Lerp clamps the weight to [0,1].
	/// </summary>
	private float factor;
	private GamePlayGUIPlacement gpGUIPlacement;

	// SequenceList contains a boolean for each subtitle element to determine the trigger condition to display that message.
	internal static List<bool> SequenceList;

	/// <summary>
	/// aspectRatio is width/height. aspectDelta divides that by 16/9, so 16:9 gives 1.0 and 4:3
	/// gives 1.333/1.778 ≈ 0.75. Many branches treat aspectDelta &lt; 0.9 as the 4:3 layout.
	/// </summary>
	private float aspectRatio;
	private float aspectDelta;

	private float lakX;
	private float lakY;
	private Vector3 lak2Pos;
	private float spBubbleX;
	private float spBubbleY;

	/// <summary>
	/// Positions computed once in Start from the aspect values and reused when the text and bubble
	/// move between sequences.
	/// </summary>
	private Vector3 lak1TextPos;
	private Vector3 info1TextPos;
	private Vector3 spBubble2Pos;
	private Vector3 lak2TextPos;

	private Vector3 spBubbleScale;


	/// <summary>
	/// World-space size of the object tagged GUIBorder. Enemy, LAK and text positions are scaled
	/// from it.
	/// </summary>
	internal Vector3 borderSize;
	internal GameObject lak;
	internal Animator anim;

	/// <summary>
	/// Each line is written both to this TextMesh and to the UI Text below, so both must stay found
	/// and non-null.
	/// </summary>
	internal TextMesh subtitle;
	internal Text subTitleText;

	private TutBoardBehavior tutBoardBehavior;


	private GameObject guiBorder;


	/// <summary>
	/// Runs base.Awake first, then builds the tutorial's enemy from the SpiderBat prefab. It also
	/// attaches a SpawnNone spawner, which TutorialSequence6 later replaces.
	/// </summary>
	void Awake() {
		// Run the base Awake():
		base.Awake();


		enemySpawnPos = new Vector3(0f, 0f, 0f);

		enemyPrefab = Resources.Load("Prefabs/Enemies/SpiderBat") as GameObject;

		subTitleText = GameObject.Find("Text").GetComponent<Text>();

		enemy = (GameObject)Instantiate(enemyPrefab, enemySpawnPos, Quaternion.identity);

		// Set the type of enemy behavior for the enemy:
		EnemyBehavior newEnemyBehavior = enemy.AddComponent<TutEnemyBehavior>();

		// Set the enemy's built-in traits:
		newEnemyBehavior.attackEvery = 3;
		// These traits go on the TutEnemyBehavior component. AddEnemyAttack then receives the same
		// attack string.
		newEnemyBehavior.difficulty = StaticVariables.EnemyDifficulty.Easy;
		newEnemyBehavior.maxHealth = 65.0f;
		newEnemyBehavior.enemyAttackString = "TutorialAttack";

		AddEnemyAttack(enemy, newEnemyBehavior.enemyAttackString);	
		enemyString = "spiderBat";

		// Setup the enemy's restrictions:
		SpawnBlockAbstract blockSpawner = gameObject.AddComponent<SpawnNone>();
		// Start casts boardBehavior to TutBoardBehavior and TutorialSequence6 destroys this
		// component, so the level depends on exactly this spawner being present until then.
		blockSpawner.limitedNumBlocks = true;

		level = LevelSelectionScript.Levels.Tutorial;


		Debug.LogWarning("DPI: " + Screen.dpi + ", Resolution: " + Screen.width + "x"
			+ Screen.height + ", Font Size: " + defaultTextSize);
	}


	/// <summary>
	/// The GUI placement factor is read before base.Start. The sequence flags and subtitles must be
	/// filled before StartTutorial is launched at the end, because every sequence indexes them.
	/// </summary>
	protected override void Start () {
		this.Mixpanel_tutorialSequence1Completed = "no";
		this.Mixpanel_tutorialSequence4Completed = "no";

		GameObject gpGUI = GameObject.Find ("GUI");
		gpGUIPlacement = gpGUI.GetComponent<GamePlayGUIPlacement> ();
		factor = gpGUIPlacement.factor4By3;

		// Run the base start.
		base.Start();


		aspectRatio = (float)Screen.width / (float)Screen.height;
		aspectDelta = aspectRatio / (16.0f / 9.0f);
		Debug.Log ("ASPECT RATIO:" + aspectRatio + "   " +  ((float)Screen.width / (float)Screen.height));
		// On a ratio around 1.56 the aspectDelta is about 0.8775, so both checks pass. The second
		// position is written last and wins.
		if ((aspectRatio < 1.68f) && (aspectRatio > 1.55f )) {
			GameObject pauseIcon = GameObject.Find ("Pause_Icon");
			pauseIcon.transform.position = new Vector3 (11.1f, 5.857f, 0f);
		}
		if (aspectDelta < 0.9f) {
			GameObject pauseIcon = GameObject.Find ("Pause_Icon");
			pauseIcon.transform.position = new Vector3 (10.8047f, 5.857f, 0f);
		}

		// Setup the initial swipe restrictions:
		SwipeEvent.swipeDownRestriction = false;
		SwipeEvent.swipeRightRestriction = false;
		SwipeEvent.swipeNoneRestriction = false;


		// Initialize the swipe tutorial's objects:
		limbBarInPlay = false;

		// The limbs bar stays hidden until TutorialSequence6 turns it on.
		guiLimbBar = GameObject.Find("GUILimbCount");
		guiLimbBar.SetActive(false);

		angryIcons = GameObject.Find("AngryScale");
		angryIconsPos = new Vector3(2.8675f * factor, -0.2111f * factor, -1f);


		// The pointer, swipe hint and blackout are created once here. The sequences then only
		// move, rotate and toggle them.
		pointingAnimation = (GameObject)Instantiate(artHolder.pointingAnimation, new Vector3(0f, 0f, 0f), Quaternion.identity);
		pointingAnimation.SetActive(false);
		pointingAnimation.transform.Rotate (new Vector3(0, 0, 45));

		pointingAnimation.GetComponent<Renderer>().sortingLayerName = "Default"; 

		swipingAnimation = (GameObject)Instantiate(artHolder.swipingAnimation, new Vector3(0f, 0f, -2), Quaternion.identity);


		swipingAnimation.SetActive(false);

		totalBlackout = (GameObject)Instantiate(artHolder.totalBlackout, new Vector3(0, 0, -1.5f), Quaternion.identity);
		totalBlackout.SetActive (false);

		attackWarning.SetActive(false);

		// Unlike the pause icon, this uses else-if, so a ratio between 1.55 and 1.65 takes only
		// the first layout. The negative factor mirrors the warning horizontally.
		if ((aspectRatio < 1.65f) && (aspectRatio > 1.55f )) {
			attackWarning.transform.position = new Vector3 (9f, 6.486f, 1f);
			Vector3 attackWarningScale = attackWarning.transform.localScale;
			attackWarning.transform.localScale = new Vector3 (attackWarningScale.x * -0.8f, attackWarningScale.y * 0.8f, attackWarningScale.z * 0.8f);
		} else if (aspectDelta < 0.9f) {
			attackWarning.transform.position = new Vector3 (7.645f, 5.486f, 1f);
			Vector3 attackWarningScale = attackWarning.transform.localScale;
			attackWarning.transform.localScale = new Vector3 (attackWarningScale.x * -1.0f, attackWarningScale.y, attackWarningScale.z);
		}

		InitSequenceDict();
		InitSubtitles();




		// Flattens each line to a single row. For example, "Lak! \nAnd" becomes "Lak!  And" and
		// then "Lak! And". The double-space replace runs only once, so three spaces in a row would
		// leave two.
		for (int index = 0; index < subtitles.Length; index++) {
			subtitles[index] = subtitles[index].Replace("\n", " ").Replace ("  ", " ");
		}


	
		boardBehavior = gameObject.GetComponent<BoardBehavior>();
		
		spBubble = GameObject.FindGameObjectWithTag("SpeechBubble");

		// Rotate the spBubble about the y axis:
	    spBubble.transform.Rotate(new Vector3(0, 180, 0));



		infoWindow = GameObject.FindGameObjectWithTag("InfoWindow");
		guiBorder = GameObject.FindGameObjectWithTag("GUIBorder");
		borderSize = guiBorder.GetComponent<Renderer> ().bounds.size;
		// With factor at 0, x is 1.36 or 1.30 times the border width; at 1 it is 0.56 or 0.55
		// times. y is always 1.35 border heights.
		if ((aspectRatio > 1.5) && (aspectRatio < 1.65)) {
			enemySpawnPos = new Vector3 (Mathf.Lerp (borderSize.x * 1.36f, borderSize.x*0.56f, factor), borderSize.y * 1.35f, 3f);
		} else {
			enemySpawnPos = new Vector3 (Mathf.Lerp (borderSize.x * 1.30f, borderSize.x*0.55f, factor), borderSize.y * 1.35f, 3f);
		}

		enemy.transform.position = enemySpawnPos;
		if (aspectDelta < 0.9f) {
			enemy.transform.position = new Vector3 (10.1f, borderSize.y * 1.35f, 3f);
		}




		// Mathf.Lerp clamps its weight to [0,1]. The lak2Pos x at aspectDelta 0.75 is 7.4 + 0.75 *
		// 4.524 ≈ 10.79, and any aspectDelta above 1 gives 11.924.
		lakX = Mathf.Lerp(3.03f, 3.04065f, factor);
		lakY = Mathf.Lerp(0.26f * guiBorder.GetComponent<Renderer>().bounds.size.y, 2.29948f, factor);
		spBubbleX = Mathf.Lerp(6.7f, 6.80477f, factor);
		spBubbleY = Mathf.Lerp(3.4f, 3.832f, factor);

		// At aspectDelta 0.75 the bubble's x scale is 0.82 + 0.75 * 0.43 ≈ 1.14, while y and z
		// stay fixed.
		spBubbleScale = Vector3.Lerp(new Vector3(0.82f, 1f, 1.17f), new Vector3(1.25f, 1f, 1.17f), aspectDelta);

		lak2Pos = new Vector3(Mathf.Lerp(7.4f, 11.924f , aspectDelta), 
			Mathf.Lerp(0.2f, 0.95f, aspectDelta), this.lakZ);

		lak1TextPos = new Vector3(Mathf.Lerp(4.5f, 4.8f, aspectDelta), Mathf.Lerp(4.8f, 5.3183f, aspectDelta), -2f);
		info1TextPos = new Vector3(Mathf.Lerp(0.4f*borderSize.x, 0.07f*borderSize.x, factor), Mathf.Lerp(0.23f*borderSize.y, 0.17f*borderSize.y, factor), -2f);
		spBubble2Pos = new Vector3(Mathf.Lerp(0.0f, 7.3714f, aspectDelta), Mathf.Lerp(0f, 2.22353f, aspectDelta), -2f);
		lak2TextPos = new Vector3(Mathf.Lerp(0.8f, 5.2590f, aspectDelta), Mathf.Lerp(1.6f, 3.4651f, aspectDelta), -2f);

		// An explicit cast, so it throws if the board behavior on this object is not a
		// TutBoardBehavior.
		tutBoardBehavior = (TutBoardBehavior) boardBehavior;
			
		subtitlePointer = 0;
		infoWindow.SetActive(false);

		lak = GameObject.Find("LAK");

		// The cached anim is the Animator on the object named "LAK". ResetLakAnimation looks one
		// up separately by the "LAK" tag.
		lak.GetComponent<Renderer>().sortingOrder = 48;
		lak.transform.localScale = new Vector3 (1.114f, 1.114f, 1.114f);
		anim = lak.GetComponent<Animator> ();

		subtitle = GameObject.Find("LakText").GetComponent<TextMesh>();
		subtitle.GetComponent<Renderer> ().sortingOrder = 17;
		subtitle.fontSize = defaultTextSize;


		// To get rid of GUIEnemyHealth that appears
		GameObject.Find ("GUIEnemyHealth").transform.position = new Vector3(20, 20, 0);

		// For 4:3-like screens, the TextMesh switches to another font and to that font's material
		// so the glyphs render correctly.
		if (aspectDelta < 0.9f) {
			Font gameFont = (Font)Resources.Load("Art Assets/Fonts/Another_ 4x3 (1)");
			subtitle.font = gameFont;
			subtitle.GetComponent<Renderer> ().material = gameFont.material;
		}
			

		StartCoroutine(StartTutorial());	
	}

	/// <summary>
	/// Returns true on one frame per press. A touch counts only on the first polled frame after no
	/// touches were down, and holding a finger returns false until all are lifted. Mouse input uses
	/// GetMouseButtonDown, which is true only on the press frame. The state is static, so every
	/// caller shares it.
	/// </summary>
	internal static bool WaitForClick() {
		if (Input.touchCount > 0) {
			isCurTouchingDown = true;

		} else {
			isCurTouchingDown = false;
			isClickedStop = false;
		}

		if ((!isClickedStop) && (isCurTouchingDown)) {
			isClickedStop = true;
			return true;
		}
		if (Input.GetMouseButtonDown (0)) {
			return true;
		}

		return false;
	}

	/// <summary>
	/// A condition polled once per frame to decide when a dialogue line or wait may finish.
	/// </summary>
	public delegate bool ContinueText();

	/// <summary>
	/// Yields one frame at a time until the condition returns true. If it is already true, it
	/// finishes without waiting a frame.
	/// </summary>
	internal static IEnumerator WaitFor(ContinueText boolMethod) {
		while (!boolMethod() ) {
			yield return null;
		}
		Debug.Log("WaitFor IS OVER");
	}

	/// <summary>
	/// Puts line index into both text components, waits WAIT_SECONDS_PREVENT_DOUBLE_TAP without
	/// polling, then polls keepGoing once per frame. It ends on the frame after keepGoing first
	/// returns true, so with () =&gt; true the line lasts 0.3 s plus one frame.
	/// </summary>
	private IEnumerator DisplayDialogue(int index, ContinueText keepGoing) {
		subtitle.text = subtitles [index];
		subTitleText.text = subtitles[index];
		yield return new WaitForSeconds (WAIT_SECONDS_PREVENT_DOUBLE_TAP);

		bool canEnd = false;
		while (!canEnd) {
			
			if (keepGoing ()) {
				canEnd = true;
			}

			yield return null;
		}
		yield break;
	}

	/// <summary>
	/// Same per-frame wait as WaitFor, without the log message.
	/// </summary>
	private IEnumerator WaitForCanContinue(ContinueText keepGoing) {
		while (!keepGoing ()) {
			yield return null;
		}
	}





	/// <summary>
	/// Places the bubble and text, mirrors LAK by negating its x scale, and runs the intro. It then
	/// hides the bubble and text and runs the six sequences one after another; each starts only
	/// when the previous one has finished.
	/// </summary>
	private IEnumerator StartTutorial() {

		subtitle.gameObject.transform.position = this.lak1TextPos;
		this.PositionSubtitleTextCanvas (new Vector3 (0f, 0f, 0f), this.lak1TextPos, 
			subTitleText.gameObject.GetComponent<RectTransform> ().sizeDelta);


		spBubble.SetActive(true);
		spBubble.transform.position = new Vector3(spBubbleX, spBubbleY, spBubbleZ);
		spBubble.transform.localScale = spBubbleScale;

		Debug.Log (spBubble.transform.position);
		lak.transform.position = new Vector3(lakX, lakY, lakZ);
		lak.transform.localScale = Vector3.Scale(lak.transform.localScale, new Vector3(-1, 1, 1));

		subtitle.text = string.Empty;
		subTitleText.text = string.Empty;
		yield return StartCoroutine (LakIntro ());


		spBubble.SetActive (false);
		this.subtitle.gameObject.SetActive (false);
		this.subTitleText.gameObject.SetActive (false);
		yield return StartCoroutine(TutorialSequence1());
		yield return StartCoroutine(TutorialSequence2());
		yield return StartCoroutine(TutorialSequence3());
		yield return StartCoroutine (TutorialSequence4());
		yield return StartCoroutine (TutorialSequence5());
		yield return StartCoroutine (TutorialSequence6());

	}

	/// <summary>
	/// Four lines, each with its own sound and animation. r = 3 plays the scared clip, r = 2 the
	/// sheepish one, and r = 1 only a sound. r = 0 waves without calling ResetLakAnimation first.
	/// </summary>
	private IEnumerator LakIntro() {

		for (int r = 0; r < 4; r++) {

			if (r >= 3) {
				GlobalQueue.Enqueue(new SoundEvent("OhNoVO"), GlobalQueue.soundQueue);
				ResetLakAnimation();
				Debug.Log ("Lak is scared");
				anim.SetBool("IsScared", true);
				anim.SetTrigger("Scare");

			} else if (r >= 2) {
				GlobalQueue.Enqueue(new SoundEvent("WhimperVO"), GlobalQueue.soundQueue);
				ResetLakAnimation();

				anim.SetBool("IsSheepish", true);
				anim.SetTrigger("Sheepish");

			} else if (r >= 1) {
				GlobalQueue.Enqueue(new SoundEvent("UhHuhVO"), GlobalQueue.soundQueue);

			} else if (r >= 0) {
				GlobalQueue.Enqueue(new SoundEvent("HelloVO"), GlobalQueue.soundQueue);

				anim.SetBool("IsWaving", true);
				anim.SetTrigger("Wave");
			}

			// Each line ends on a click or tap.
			yield return StartCoroutine(DisplayDialogue(subtitlePointer, () => {
				return Tutorial.WaitForClick ();
			}));
		

			subtitlePointer += 2;

		}
		subtitlePointer--;
	}


	/// <summary>
	/// Turns LAK around, slides it toward the right side, marks sequence 1 done, then brings the
	/// enemy down.
	/// </summary>
	private IEnumerator TutorialSequence1() {
		yield return new WaitForSeconds (1f);

		// t takes the values 1, 21, …, 161 (nine frames). x scale is cos(t°), so it runs from
		// about 1 to cos(161°) ≈ ‑0.95, replacing the scale's earlier x magnitude.
		float t = 1;
		float y = lak.transform.localScale.y;
		float z = lak.transform.localScale.z;
		while (t <= 180) {
			float xScale = Mathf.Cos((t/360.0f) * 2.0f * Mathf.PI);
			lak.transform.localScale = new Vector3 (xScale, y, z);
			t += 20f;
			yield return null;
		}


		yield return new WaitForSeconds(0.5f); // Give lak some time to turn around


		t = 0f;
		Renderer borderRenderer = guiBorder.GetComponent<Renderer>();
		// endX moves from the border width / 1.2 toward 14.2 as factor goes from 0 to 1.
		float endX = Mathf.Lerp(borderRenderer.bounds.size.x/1.2f, 14.2f, factor);
		Vector3 newPos = new Vector3(endX, lak.transform.position.y, lak.transform.position.z);

		// Each step lerps from the current position, not the start, so the motion eases in. About
		// 101 steps of at least 0.01 s each run before the exact snap below.
		while (t <= 1) {
			
			
			lak.transform.position = Vector3.Lerp(this.lak.transform.position,
				newPos, t);
			t += 0.01f;
			yield return new WaitForSeconds(0.01f);
		}

		ResetLakAnimation();
		lak.transform.position = newPos;

		Debug.Log ("End of sequence 1");


		Mixpanel_tutorialSequence1Completed = "yes";
		yield return StartCoroutine (SpawnEnemy ());
	}

	/// <summary>
	/// Lowers the enemy to half the border height, or to y = 5.645 on 4:3-like screens. The final
	/// spot is stored as CombatTextBehavior.enemyPos before the move.
	/// </summary>
	private IEnumerator SpawnEnemy() {
		Vector3 startPos = enemy.transform.position;
		Vector3 finalPos = new Vector3 (startPos.x, borderSize.y * 0.5f, startPos.z);
		if (aspectDelta < 0.9f) {
			finalPos = new Vector3 (startPos.x, 5.645f, startPos.z);
		}
		GetComponent<CombatTextBehavior> ().enemyPos = finalPos;
		float t = 0f;
		bool shake = false;
		// t rises by 0.05 per frame, about 21 frames in all. The camera shakes once, on the first
		// frame where t passes 0.9.
		while (t <= 1f) {
			enemy.transform.position = Vector3.Lerp(startPos, finalPos, t);
			t += 0.05f;
			if (t > 0.9f && !shake) {
				GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<ScreenEffects>().Shake();
				shake = true;
			}
			yield return null;
		}
		enemy.transform.position = finalPos;

		artHolder.GUIEnemyHealth.SetActive(true);
		artHolder.GUIEnemyHealth.transform.position = new Vector3(14.61116f, 7.56f, 2f);
		if (aspectDelta < 0.9f) {
			artHolder.GUIEnemyHealth.transform.position = new Vector3(13.68f, 7.56f, 2f);

		}
		yield return new WaitForSeconds(1f);
	}
	
	private IEnumerator TutorialSequence2() {
		infoWindow.SetActive(true);
		subtitle.gameObject.SetActive (true);
		subTitleText.gameObject.SetActive (true);

		subtitle.fontSize = defaultTextSize;
		subtitle.transform.position = info1TextPos;
		this.PositionSubtitleTextCanvas (new Vector3 (0f, 0f, 0f), info1TextPos, new Vector2(1200f, 300f));

		subtitlePointer = 10;
		subtitle.text = string.Empty;
		subTitleText.text = string.Empty;

		// Held true only while BuildBoard runs, so the player cannot move blocks as they appear.
		SwipeEvent.swipeNoneRestriction = true;

		yield return StartCoroutine(tutBoardBehavior.BuildBoard());

		SwipeEvent.swipeNoneRestriction = false;

		GameObject.FindGameObjectWithTag("GUIUnderlay").GetComponent<SpriteRenderer>().enabled = true;

		// First part: tell user to make a match
		for (int i = 0; i < 2; i++) {
			// The pointer starts at 10, so the first pass takes this branch and the second takes
			// the 11 branch.
			if (subtitlePointer == 10) {
				tutBoardBehavior.SwapTwoBlocksRestriction();
				// Start the swiping animation:
				Vector3 swipePosn1 = Vector3.Lerp (
					                     new Vector3 (3.9f, 4.4908f, -2f), new Vector3 (3.0324f, 4.4908f, -2f), aspectDelta);
				Vector3 swipeRot1 = new Vector3 (0.0f, 0.0f, 0.0f);
				PositionObject (swipingAnimation, swipePosn1, swipeRot1);


				// Enable the restriction:
				SwipeEvent.swipeRightRestriction = true;

				Debug.Log ("swipeDownRestrction true");
			} else if (subtitlePointer == 11) {
				tutBoardBehavior.MakeFirstMatchRestriction();
				SwipeEvent.swipeRightRestriction = false;
				SwipeEvent.swipeDownRestriction = true;

				yield return new WaitForSeconds(0.6f);

				Vector3 swipePosn2 = Vector3.Lerp (
					new Vector3(3.7f, 4.2127f, -2f), new Vector3 (2.7521f, 4.2127f, -2f), aspectDelta);
				Vector3 swipeRot2 = new Vector3 (0f, 0f, -90f);
				PositionObject (swipingAnimation, swipePosn2, swipeRot2);
			}

			// Each prompt waits on the SequenceList entry with the same index as its line.
			// tempIndex holds a copy, because the static subtitlePointer changes after this call.
			bool seq = SequenceList[subtitlePointer];
			Debug.Log (subtitlePointer);
			int tempIndex = subtitlePointer;
			yield return StartCoroutine(DisplayDialogue(subtitlePointer, () => {
				return SequenceList[tempIndex];
			}));
			subtitlePointer++;

			artHolder.twoBlockBlackout.transform.localEulerAngles = new Vector3(0, 0, 0);
			artHolder.twoBlockBlackout.SetActive(false);
		}

		// The pointer leaves this sequence at 12, and every block is restricted until sequence 3
		// lifts it.
		SwipeEvent.swipeDownRestriction = false;

		swipingAnimation.SetActive(false);

		tutBoardBehavior.RestrictAllBlocks();

		yield break;
	}

	private IEnumerator TutorialSequence3() {
		SwipeEvent.swipeNoneRestriction = true; // User cannot swipe anymore
		yield return new WaitForSeconds(0.4f);

		// This is a static flag on LimbThrowingPieceBehavior; Time.timeScale is left unchanged.
		LimbThrowingPieceBehavior.freeze = true;
		Debug.Log ("Timescale is now 0");

		yield return new WaitForSeconds (WAIT_SECONDS_PREVENT_DOUBLE_TAP);
		totalBlackout.SetActive (true);

		yield return StartCoroutine(DisplayDialogue(subtitlePointer, () => {
			return Tutorial.WaitForClick ();
		}));

		// The pointer is already 12 here, since sequence 2 ended on it, so this assignment leaves
		// it unchanged.
		subtitlePointer = 12;


		yield return new WaitForSeconds (WAIT_SECONDS_PREVENT_DOUBLE_TAP);
		// Remembers the blackout's position at z ‑1.5, as created in Start, so RemoveTotalBlackout
		// can restore it later.
		Vector3 oldPos = totalBlackout.transform.position;

		totalBlackout.transform.position = new Vector3 (oldPos.x, oldPos.y, 2f); // Move the total blackout in front of bright colors
		GameObject[] destoryableObjects = GameObject.FindGameObjectsWithTag ("PointingAnimation");
		foreach (GameObject obj in destoryableObjects) {
			Destroy (obj);
		}

		subtitlePointer++;
		yield return new WaitForSeconds (WAIT_SECONDS_PREVENT_DOUBLE_TAP);
		yield return StartCoroutine (DisplayDialogue (subtitlePointer, () => {
			return Tutorial.WaitForClick ();
		}));


		subtitlePointer++;
		yield return new WaitForSeconds (WAIT_SECONDS_PREVENT_DOUBLE_TAP);
		yield return StartCoroutine(DisplayDialogue(subtitlePointer, () => {
			return Tutorial.WaitForClick ();
		}));

		subtitlePointer++;
		yield return new WaitForSeconds (WAIT_SECONDS_PREVENT_DOUBLE_TAP);
		yield return StartCoroutine(DisplayDialogue(subtitlePointer, () => {
			return Tutorial.WaitForClick ();
		}));

		subtitlePointer++;
		yield return new WaitForSeconds (WAIT_SECONDS_PREVENT_DOUBLE_TAP);

		GameObject[] pointyThings = GameObject.FindGameObjectsWithTag("PointingAnimation");
		foreach (GameObject limbPointer in pointyThings) {
			if (limbPointer.activeInHierarchy) {
				Destroy (limbPointer);
			}
		}
		RemoveTotalBlackout (oldPos);
		// The blackout is shown again at z ‑1 for the health-bar line. oldPos is the position it
		// had just been restored to.
		oldPos = CreateTotalBlackout (oldPos);
		GameObject hpBar = GameObject.Find("GUIEnemyHealth");
		SpriteRenderer[] hpBarSprites = hpBar.GetComponentsInChildren<SpriteRenderer>();
		// The +30 here and the ‑30 + 16 below leave every health-bar sprite 16 higher than before.
		// For example, an order of 5 goes 5 → 35 → 21.
		foreach (SpriteRenderer sr in hpBarSprites) {
			sr.sortingOrder += 30;
		}
		pointingAnimation.SetActive(true);
		pointingAnimation.transform.position = new Vector3(11.67f, 2.04f, 0.148f);
		if (aspectDelta < 0.9f) {
			pointingAnimation.transform.position = new Vector3(10.2694f, 1.7834f, 0.148f);
		}

		yield return StartCoroutine(DisplayDialogue(subtitlePointer, () => {
			return Tutorial.WaitForClick ();
		}));
			
		subtitlePointer++;
		yield return new WaitForSeconds (WAIT_SECONDS_PREVENT_DOUBLE_TAP);
		RemoveTotalBlackout(oldPos);

		foreach (SpriteRenderer sr in hpBarSprites) {
			sr.sortingOrder -= 30;
			sr.sortingOrder += 16;
		}


		pointingAnimation.transform.position = new Vector3(0f, 0f, 0f);
		pointingAnimation.SetActive(false);

		// Clears the static freeze flag, then calls Unfreeze on every ThrownLimb-tagged object
		// that has a ThrownLimb2DGravity component.
		LimbThrowingPieceBehavior.freeze = false;
		GameObject[] limbs = GameObject.FindGameObjectsWithTag ("ThrownLimb");
		foreach (GameObject limb in limbs) {
			if (limb.GetComponent<ThrownLimb2DGravity>() != null) {
				limb.GetComponent<ThrownLimb2DGravity>().Unfreeze();
			}
		}


		yield return StartCoroutine(DisplayDialogue(subtitlePointer, () => {
			return Tutorial.WaitForClick ();
		}));

		subtitlePointer++;
		yield return new WaitForSeconds (WAIT_SECONDS_PREVENT_DOUBLE_TAP);

		infoWindow.SetActive(false);
		subtitle.gameObject.SetActive(false);
		subTitleText.gameObject.SetActive(false);

		tutBoardBehavior.ResetBlockRestrictions();
		SwipeEvent.swipeNoneRestriction = false; // User can swipe again

		// The pointer leaves this sequence at 18.
		TutBoardBehavior.enemyAvailable = true;

	}

	private IEnumerator TutorialSequence4() {
		while (SequenceList [16] == false) {

			yield return null;
		}
		tutBoardBehavior.RestrictAllBlocks();
		SwipeEvent.swipeNoneRestriction = true;

		attackWarning.SetActive(true);

		TutEnemyBehavior tutEnemyBehavior = enemy.GetComponent<TutEnemyBehavior>();

		infoWindow.SetActive(true);
		subtitle.gameObject.SetActive(true);
		subTitleText.gameObject.SetActive(true);

		attackWarning.GetComponent<AttackWarningBehavior>().UpdateIcon(tutEnemyBehavior.attackCounter);
		pointingAnimation.SetActive(true);

		Vector3 attckPos = attackWarning.transform.position;

		// The pointer is placed at 96% of the warning's x and 62% of its y, with a fixed depth.
		pointingAnimation.transform.position = new Vector3 (attckPos.x*0.96f, attckPos.y*0.62f, -0.6558f);
		Vector3 localAngles = pointingAnimation.transform.localEulerAngles;
		pointingAnimation.transform.localEulerAngles = new Vector3(localAngles.x, localAngles.y, 352.731f);
		yield return StartCoroutine(DisplayDialogue(subtitlePointer, () => {
			return Tutorial.WaitForClick ();
		}));


		subtitlePointer++;
		yield return new WaitForSeconds (WAIT_SECONDS_PREVENT_DOUBLE_TAP);

		yield return StartCoroutine(DisplayDialogue(subtitlePointer, () => {
			return Tutorial.WaitForClick ();
		}));

		subtitlePointer++;
		yield return new WaitForSeconds (WAIT_SECONDS_PREVENT_DOUBLE_TAP);


		pointingAnimation.SetActive(false);
		pointingAnimation.transform.localEulerAngles = localAngles;

		angryIcons.transform.position = angryIconsPos;

		// The line above has just restored the original angles, so only the z rotation changes to
		// 76.948.
		Vector3 oldRot = pointingAnimation.transform.localEulerAngles;
		Vector3 newPointPos = Vector3.Lerp (new Vector3(7.9f, -0.48f, -0.6558f), 
											  new Vector3(10.0905f, 0.1173f, -0.6558f), aspectDelta);
		PositionObject (pointingAnimation, newPointPos, new Vector3(oldRot.x, oldRot.y, 76.948f));
			

		yield return StartCoroutine(DisplayDialogue(subtitlePointer, () => {
			return Tutorial.WaitForClick ();
		}));

		subtitlePointer++;
		yield return new WaitForSeconds (WAIT_SECONDS_PREVENT_DOUBLE_TAP);



		pointingAnimation.SetActive(false);

		infoWindow.SetActive(false);
		subtitle.gameObject.SetActive(false);
		subTitleText.gameObject.SetActive (false);

		// Parks the angry icons at (10, 10, 10) once the explanation is done.
		angryIcons.transform.position = new Vector3(10, 10, 10);

		tutBoardBehavior.ResetBlockRestrictions();
		SwipeEvent.swipeNoneRestriction = false;

		Debug.Log ("done with sequence 4");
		Mixpanel_tutorialSequence4Completed = "yes";


	}

	private IEnumerator TutorialSequence5() {
		Debug.Log("subtitlePointer; " + subtitlePointer);
		while (SequenceList [19] == false) {
			
			yield return null;
		}

		Vector2 pointTo = TutorialAttack.blockPointPosn + new Vector2(2f, 1.4f);

		Vector3 pointyPos = new Vector3 (pointTo.x, pointTo.y, pointingAnimation.transform.position.z);
		Vector3 oldRot = pointingAnimation.transform.localEulerAngles;
		PositionObject (pointingAnimation, pointyPos, new Vector3(oldRot.x, 
			oldRot.y, 76.948f));

		tutBoardBehavior.RestrictAllBlocks();
		SwipeEvent.swipeNoneRestriction = true;

		infoWindow.SetActive(true);
		subtitle.gameObject.SetActive(true);
		subTitleText.gameObject.SetActive(true);
		yield return StartCoroutine(DisplayDialogue(subtitlePointer, () => {
			return Tutorial.WaitForClick ();
		}));
		



		subtitlePointer++;
		yield return new WaitForSeconds (WAIT_SECONDS_PREVENT_DOUBLE_TAP);
		yield return StartCoroutine(DisplayDialogue(subtitlePointer, () => {
			return Tutorial.WaitForClick ();
		}));


		subtitlePointer++;
		yield return new WaitForSeconds (WAIT_SECONDS_PREVENT_DOUBLE_TAP);



		pointingAnimation.SetActive(false);

		subtitle.gameObject.SetActive(false);
		subTitleText.gameObject.SetActive(false);
		infoWindow.SetActive(false);

		GlobalQueue.Enqueue(new SpawnEvent(), GlobalQueue.matchSpawnQueue);

		tutBoardBehavior.ResetBlockRestrictions();
		SwipeEvent.swipeNoneRestriction = false;



		// Input is open again during this wait, so the player plays freely until the flag turns
		// true.
		while (SequenceList [21] == false) {
			yield return null;
		}

		yield return new WaitForSeconds (0.5f);


		subtitle.gameObject.SetActive (true);
		subTitleText.gameObject.SetActive(true);
		infoWindow.SetActive(true);

		tutBoardBehavior.RestrictAllBlocks();

		yield return StartCoroutine(DisplayDialogue(subtitlePointer, () => {
			return Tutorial.WaitForClick ();
		}));

		subtitlePointer++;
		yield return new WaitForSeconds (WAIT_SECONDS_PREVENT_DOUBLE_TAP);

		// (-1, -1) marks that no block with an empty cell to its right was found.
		Vector2 pointToPos = new Vector2(-1, -1);
		// The break only leaves the inner x loop, so a later row can overwrite the result. The
		// match kept is the first x in the highest row that has one. For example, a block at (1,3)
		// with (2,3) empty gives pointToPos = (3,3) unless a row above 3 also matches.
		for (int y = 0; y < tutBoardBehavior.boardHeight; y++) {
			for (int x = 0; x < tutBoardBehavior.boardWidth - 1; x++) {
				Transform thisShape = tutBoardBehavior.mainBoard[x, y];

				if (thisShape != null) {
					Transform shapeOnRight = tutBoardBehavior.mainBoard[x + 1, y];
					if (shapeOnRight == null) {
						pointToPos = new Vector2(x+2, y);
						break;
					}
				}
			}
		}
		Debug.Log ("point-to-pos: " + pointToPos);
		if (!pointToPos.Equals (new Vector2 (-1, -1))) {

			yield return StartCoroutine (DisplayDialogue (subtitlePointer, () => {
				return Tutorial.WaitForClick();
			}));

			subtitlePointer++;
			yield return new WaitForSeconds (WAIT_SECONDS_PREVENT_DOUBLE_TAP);


			// Projects the board cell to the screen, then back to world space at depth 6.1.
			// Vector3.Lerp adds 1 unit of x at aspectDelta 0 and nothing at 1 or above; at 0.75
			// the offset is 0.25.
			Vector2 cameraPos = Camera.main.WorldToScreenPoint (new Vector3 (pointToPos.x, pointToPos.y, 0));
			Vector3 swipeAnimPos = Camera.main.ScreenToWorldPoint (new Vector3 (cameraPos.x, cameraPos.y, 6.1f)) + 
													Vector3.Lerp(new Vector3(1f, 0f, 0f), Vector3.zero, aspectDelta);

			Debug.Log ("Swipe 3d vector: " + swipeAnimPos);
			tutBoardBehavior.ResetBlockRestrictions();

			// Subtracting 2 undoes the +2 above, so this is the block that has the empty cell on
			// its right.
			Transform blockToSwipe = tutBoardBehavior.mainBoard[(int)pointToPos.x - 2, (int)pointToPos.y];
			if (blockToSwipe != null) {
				TopLevelBlock topLevelBlock = blockToSwipe.gameObject.GetComponent<TopLevelBlock>();
				tutBoardBehavior.EmptySwipeRightRestriction(ref topLevelBlock);

				PositionObject (swipingAnimation, swipeAnimPos, new Vector3(0, 0, 0));
				SwipeEvent.swipeRightRestriction = true;
				

				// This line ends only when SequenceList[23] becomes true, not on a click.
				yield return StartCoroutine(DisplayDialogue(subtitlePointer, () => {
					return SequenceList[23];
				}));
				subtitlePointer++;
				SwipeEvent.swipeRightRestriction = false;

				subtitle.gameObject.SetActive (false);
				subTitleText.gameObject.SetActive (false);
				swipingAnimation.SetActive(false);
			} else {
				subtitlePointer++;
				tutBoardBehavior.ResetBlockRestrictions();
			}
		} else {
			// All three branches leave the pointer at 26: the found path shows 24 and 25, the
			// null-block path shows 24 and skips 25, and this path skips both.
			subtitlePointer += 2;
			tutBoardBehavior.ResetBlockRestrictions();
		}

	}

	private IEnumerator TutorialSequence6() {

		Vector3 endPos = lak2Pos;
		// The start is lak2Pos scaled by 1.9 in x and 1.4 in y at depth ‑5. The exit later reuses
		// it as its destination.
		Vector3 startPos = new Vector3(lak2Pos.x * 1.9f, lak2Pos.y * 1.4f, -5f);
		Vector3 lakRot = new Vector3(0, 0, 46.47f);
		PositionObject(lak, startPos, lakRot);
		float t = 0f;

		// About 101 frames at 0.01 per step, followed by an exact snap to endPos.
		while (t <= 1f) {
			Vector3 newPos = Vector3.Lerp(startPos, endPos, t);
			lak.transform.position = newPos;
			t += 0.01f;
			yield return null;
		}
		lak.transform.position = endPos;

		lak.transform.localScale = new Vector3(1.558f, 1.558f, 1.558f);

		yield return new WaitForSeconds (WAIT_SECONDS_PREVENT_DOUBLE_TAP);
		PositionObject(spBubble, spBubble2Pos, new Vector3(0, 0, 0));
		spBubble.GetComponent<Renderer> ().sortingOrder = 95;
		PositionObject(this.subtitle.gameObject, lak2TextPos, new Vector3(0, 0, 0));
		this.subTitleText.gameObject.SetActive (true);
		this.PositionSubtitleTextCanvas (new Vector3 (0f, 0f, 0f), lak2TextPos, new Vector2 (550, 300));

		subtitle.GetComponent<Renderer> ().sortingOrder = 100;

		tutBoardBehavior.RestrictAllBlocks ();
		SwipeEvent.swipeNoneRestriction = true;

		infoWindow.SetActive (false);



		GlobalQueue.Enqueue(new SoundEvent ("YeahVO"), GlobalQueue.soundQueue);

		anim.SetBool("IsTalking", true);
		anim.SetTrigger("Talk");

		// Display LAK's dialogue for how to win:
		yield return StartCoroutine(DisplayDialogue(subtitlePointer, () => {return true; }));

		subtitlePointer++;
		yield return new WaitForSeconds(WAIT_SECONDS_LAK_TALKING);


		yield return StartCoroutine(DisplayDialogue(subtitlePointer, () => {return true; }));

		subtitlePointer++;
		yield return new WaitForSeconds (WAIT_SECONDS_LAK_TALKING);

		// Started without yield, so the row spawns while the remaining lines play.
		StartCoroutine(transform.gameObject.GetComponent<SpawnNone> ().SpawnRow ());

		// Give LAK some time to finish talking
		yield return new WaitForSeconds(WAIT_SECONDS_LAK_TALKING);

		yield return StartCoroutine(DisplayDialogue(subtitlePointer, () => {return true; }));

		subtitlePointer++;
		yield return new WaitForSeconds (WAIT_SECONDS_LAK_TALKING);

		spBubble.SetActive (false);
		this.subtitle.gameObject.SetActive (false);
		this.subTitleText.gameObject.SetActive (false);

		// lak pops off screen
		t = 0f;

		// Advances once per physics step and stops at t = 0.5, halfway to startPos. The assignment
		// after the loop jumps the rest of the way before LAK is hidden.
		while (t <= 0.5f) {
			Vector3 newPos = Vector3.Lerp(endPos, startPos, t);
			lak.transform.position = newPos;
			t += 0.01f;
			yield return new WaitForFixedUpdate();
		}
		lak.transform.position = startPos;
		lak.SetActive(false);
			

		guiLimbBar.SetActive(true);

		this.subtitle.gameObject.SetActive (true);
		this.subTitleText.gameObject.SetActive (true);
		this.subtitle.gameObject.transform.position = this.info1TextPos;
		this.PositionSubtitleTextCanvas (new Vector3 (0f, 0f, 0f), this.info1TextPos,
			this.subTitleText.gameObject.GetComponent<RectTransform> ().sizeDelta);

		Vector3 pointyPos = new Vector3(borderSize.x*0.14f, borderSize.y*0.45f, -2);
		if (aspectDelta < 0.9f) {
			pointyPos = new Vector3 (6.1453f, 1.1758f, -2f);
		}
		Vector3 rotPos =  new Vector3(0, 0, 105.6f);
		PositionObject(pointingAnimation, pointyPos, rotPos);


		// Add 2 to subtitlePointer
		subtitlePointer++;
		subtitlePointer++;

		infoWindow.SetActive(false);
		subtitle.gameObject.SetActive (false);
		subTitleText.gameObject.SetActive (false);
		pointingAnimation.SetActive(false);

		tutBoardBehavior.ResetBlockRestrictions();
		SwipeEvent.swipeNoneRestriction = false;


		// Remove SpawnNone Script and Replace it with FillBoardEveryMatch script
		Destroy (gameObject.GetComponent<SpawnBlockAbstract> ());
		// Destroy is deferred until the end of the frame, so during the 0.1 s wait below,
		// SpawnNone is removed before AddToMatchCount(0) runs on the new spawner. The new spawner
		// is also handed to the board.
		SpawnBlockAbstract blockSpawner = gameObject.AddComponent<FillBoardEveryMatch>();
		blockSpawner.limitedNumBlocks = false;
		blockSpawner.numBlocksClearedNeeded = 7f;
		tutBoardBehavior.spawnBlockAbstract = blockSpawner;

		yield return new WaitForSeconds (0.1f);
		blockSpawner.AddToMatchCount (0);
		Debug.Log ("FillBoardEveryMatch replaced SpawnNone");

		gameObject.AddComponent<WinLoseBehavior>();

	}

	/// <summary>
	/// Lowers the enemy to 65% of its y over about 21 steps of roughly 1/60 s. It then sets
	/// AfterFirstWinSequence to Part1 and hides the GUIEnemyHealth object, which must still be
	/// active for GameObject.Find to locate it.
	/// </summary>
	internal IEnumerator WinSequence() {
		float t = 0;
		Vector3 start = enemy.transform.position;
		Vector3 end = new Vector3(start.x, start.y*0.65f, start.z);
		while (t <= 1) {
			Vector3 newPos = Vector3.Lerp(start, end, t);
			enemy.transform.position = newPos;
			t += 0.05f;
			yield return new WaitForSeconds(0.01666f);
		}
		AfterFirstWinSequence.currentPart = AfterFirstWinSequence.TutPart.Part1;
		GameObject.Find ("GUIEnemyHealth").SetActive (false);

	}
		

	/// <summary>
	/// Fills exactly 34 lines, indices 0 to 33. Start later removes their line breaks, and the
	/// sequences read them in pointer order.
	/// </summary>
	private void InitSubtitles() {

		subtitlePointer = 0;

		subtitles = new string[34];
		subtitles [0] = "Hello! I'm Lak! \nAnd I need some help...";
		subtitles [1] = string.Empty;
		subtitles [2] = "I finally built a new friend, \nbut my pet monsters got \nreally jealous and stole \nall of his parts!";
		subtitles [3] = string.Empty;
		subtitles [4] = "Can you help me \nget them back?";
		subtitles [5] = string.Empty;
		subtitles [6] = "I'm too scared to fight them alone...";
		subtitles [7] = "Watch out! This monster is \nthreatening to destroy the lab!";
		subtitles [8] = "Help LAK defeat the evil monsters \nhe has created.";
		subtitles [9] = "But let's get to the basics first!";
		subtitles [10] = "This is the projectile propulsion panel! \nMove blocks around by swiping them.";
		subtitles [11] = "Try matching 3 blocks of the same color.";
		subtitles [12] = "Matching 3 or more blocks makes \nthe panel launch lead-filled limbs!";
		subtitles [13] = "Looks like they really hurt!";
		subtitles [14] = "Take your time when figuring out \nwhich blocks to move.";
		subtitles [15] = "If you can't make any more matches, \nyou'll lose the round.";
		subtitles [16] = "This red bar is the monster's health.\nWhen it empties, you win!";
		subtitles [17] = "Go ahead, make a match.";
		subtitles [18] = "Uh oh, it's getting angry...";
		subtitles [19] = "Careful, moving a block only makes it angrier...";
		subtitles [20] = "When it gets super mad, it'll attack us.";
		subtitles [21] = "Keep an eye out for red X's";
		subtitles [22] = "All blocks marked by X's will be destroyed.";
		subtitles [23] = "That wasn't too bad.";
		subtitles [24] = "You don't always have to make a match either.";
		subtitles [25] = "Try swiping that block to the right.";
		subtitles [26] = "This move could save a block from destruction!";
		subtitles [27] = "You're doing great!";
		subtitles [28] = "Remember, match enough blocks to refill the panel.";
		subtitles [29] = "Oh, by the way...";
		subtitles [30] = "As you play, the 'Limbs Bar' will fill up.";
		subtitles [31] = "When it is filled, LAK will refill\n the board";
		subtitles [32] = "Sorry to keep interrupting you friend.";
		subtitles [33] = "Here are more limbs to refill the board!";
	}

	/// <summary>
	/// Adjust text to account for different aspect ratios
	/// </summary>
	private void ChangeTextWrapBasedOnResolution() {

		Debug.Log ("aspectDelta = " + aspectDelta);
		if (Mathf.Abs (aspectDelta - 1f) > 0.01) {

			subtitles [7] = "Watch out! This monster is \nthreatening to destroy the lab!";
			subtitles [8] = "Help LAK defeat the evil monsters \nhe has created.";
			subtitles [9] = "But let's get to the basics first!";
			subtitles [10] = "Welcome to the game board.\nMove blocks by swiping them.";
			subtitles [11] = "Your task is to collect limbs by\nmatching 3 blocks of the same color together.";
			subtitles [12] = "Good Job, you collected some limbs!";
			subtitles [13] = "These limbs will damage the enemy monster.";
			subtitles [14] = "Each block has a different limb on it.";
			subtitles [15] = "The limbs attacking the monster\ncorrespond to the limbs on these blocks.";
			subtitles [16] = "The red bar below the monster represents its health.\nWhen it empties, you win!";
			subtitles [17] = "Now it is your turn.";
			subtitles [18] = "The monster is becoming angry.";
			subtitles [19] = "We should be careful.";
			subtitles [20] = "When it becomes this mad, it will attack us.";
			subtitles [21] = "It is about to attack the red X's";
			subtitles [22] = "All blocks on the X's will be destoryed.";
			subtitles [23] = "That was a nasty attack.";
			subtitles [24] = "You can also swipe one block too.";
			subtitles [25] = "Try swiping that block to the right.";
			subtitles [26] = "LAK: Whoa! How did you do that!";
			subtitles [27] = "By the way,\nI found more limbs!";
			subtitles [28] = "Let me refill the board friend.";
			subtitles [29] = "Oh, by the way...";
			subtitles [30] = "As you play, the 'Limbs Bar' will fill up.";
			subtitles [31] = "When it is filled, LAK will refill\n the board";
			subtitles [32] = "Sorry to keep interrupting you friend.";
			subtitles [33] = "Here are more limbs to refill the board!";
		}
	}


	/// <summary>
	/// SequenceList is static, so it outlives a single scene. It is rebuilt here with 100 false
	/// entries, which makes indices 0 to 99 valid.
	/// </summary>
	private void InitSequenceDict () {
		if (SequenceList == null) {
			SequenceList = new List<bool> ();
			SequenceList.AddRange (new bool[100]);
		} else {
			SequenceList.Clear ();
			SequenceList.AddRange (new bool[100]);
		}
		// Sets entries 7 to 29 to false again; they are already false after the AddRange above.
		for (int index = 7; index < 30; index++) {
			SequenceList[index] = false;
		}
	}

	/// <summary>
	/// Clears six animator bools on the object tagged LAK before a new pose is set. IsTalking is
	/// not among them.
	/// </summary>
	private void ResetLakAnimation() {
		Animator anim = GameObject.FindGameObjectWithTag ("LAK").GetComponent<Animator>();

		anim.SetBool ("IsSurprised", false);
		anim.SetBool ("IsGiving", false);
		anim.SetBool ("IsWaving", false);
		anim.SetBool("IsLaughing", false);
		anim.SetBool("IsSheepish", false);
		anim.SetBool ("IsScared", false);
	}



	/// <summary>
	/// Activates the object, then sets its world position and local rotation. Callers use it both
	/// to show and to move the pointer, swipe hint, LAK and bubble.
	/// </summary>
	private void PositionObject(
		GameObject obj, Vector3 posn, Vector3 rotation) {
		obj.SetActive (true);
		obj.transform.position = posn;
		obj.transform.localEulerAngles = rotation;
	}

	/// <summary>
	/// Zeroes the shared pointer, destroys the enemy and clears two static flags on
	/// TutBoardBehavior.
	/// </summary>
	private void ResetStaticVariables() {
		subtitlePointer = 0;
		Destroy (enemy);
		TutBoardBehavior.shouldThrowLimbs = false;
		TutBoardBehavior.enemyAvailable = false;
	}


	/// <summary>
	/// Shows the blackout and moves it to z ‑1. It returns the position the blackout had before the
	/// move, so the caller can hand that to RemoveTotalBlackout; the incoming value is ignored.
	/// </summary>
	private Vector3 CreateTotalBlackout(Vector3 oldPos) {
		totalBlackout.SetActive (true);
		oldPos = totalBlackout.transform.position;
		totalBlackout.transform.position = new Vector3 (oldPos.x, oldPos.y, -1f); 
		return oldPos;
	}

	private void RemoveTotalBlackout(Vector3 oldPos) {
		totalBlackout.transform.position = oldPos; // Put it back!
		totalBlackout.SetActive (false);


	}


	/// <summary>
	/// Both anchors are set to the same viewport point, so the rect is pinned to that spot on
	/// screen with sizeDelta as its full size. A world point at the screen centre gives anchors
	/// (0.5, 0.5).
	/// </summary>
	public void PositionSubtitleTextCanvas(Vector3 localPosition, Vector3 screenPosition, Vector2 sizeDelta) {
		RectTransform rect = this.subTitleText.gameObject.GetComponent<RectTransform> ();
		rect.sizeDelta = sizeDelta;

		Vector2 viewPos = Camera.main.WorldToViewportPoint (screenPosition);
		rect.anchorMax = viewPos;
		rect.anchorMin = viewPos;
	}


	/// <summary>
	/// Same anchoring as the instance overload, applied to any object with a RectTransform.
	/// </summary>
	public static void PositionSubtitleTextCanvas(GameObject go, Vector3 localPosition, Vector3 screenPosition, Vector2 sizeDelta) {
		RectTransform rect = go.GetComponent<RectTransform> ();
		rect.sizeDelta = sizeDelta;

		Vector2 viewPos = Camera.main.WorldToViewportPoint (screenPosition);
		rect.anchorMax = viewPos;
		rect.anchorMin = viewPos;
	}

}
