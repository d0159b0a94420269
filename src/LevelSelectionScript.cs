/*
 * Builds a scrolling list of level buttons for the story levels, with each player-made level
 * placed after the story level it follows, and starts the chosen level. Start sizes the layout
 * from the screen and fills the scroll area from the unlock and custom-level data in
 * StaticVariables. Each button's listener calls ButtonPressed, which records the choice in
 * StaticVariables and loads a scene. OnGUI draws the back and journal buttons, plus a full-screen
 * loading texture while StaticVariables.loadingScreenUp is true. Update keeps the level-select
 * music playing.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class LevelSelectionScript : MonoBehaviour
{
	/// <summary>
	/// Story entries Tutorial through Boss take values 0 to 9, matching the loop index in Start;
	/// Custom (10) marks a player-made level, whose data is passed to ButtonPressed separately.
	/// </summary>
	public enum Levels { Tutorial = 0, Lvl1, Lvl2, Lvl3, Lvl4, Lvl5, Lvl6, Lvl7, Lvl8, Boss, Custom };

	public GUISkin menuSkin;
	public Texture2D backgroundTexture;
	public Texture2D loadingScreenTexture;
	public GameObject scrollArea;
	public GameObject levelSelectionPrefab;
	public List<Sprite> levelSprites;

	private SoundManager soundGuy;
	private GUIStyle myStyle;
	private float scrollTouch;
	private Vector2 scrollPosition = Vector2.zero;
	private bool legalTouch;
	/// <summary>
	/// Count of story buttons built in Start; levelsUnlocked must hold at least this many entries
	/// or the indexing in the loop throws.
	/// </summary>
	private int numLevels = 10;

	private int aspectRatioCompX;
	private int aspectRatioCompY;
	private Vector2 boxPos;
	private Vector2 boxWH;
	private Vector2 buttonListPos;
	private Vector2 buttonListWH;
	private Vector2 buttonPos;
	private Vector2 buttonWH;

	//Levels
	private bool[] levelsUnlocked;
	private List<CustomLevelData> customLevels;

	void Start ()
	{
		scrollTouch = 1f;
		scrollTouch = 6f;
		soundGuy = GameObject.FindGameObjectWithTag ("SoundManager").GetComponent<SoundManager> ();

		//Setup positions
		boxPos.x = Screen.width / 15;
		boxPos.y = Screen.height / 10;
		
		boxWH.x = 4 * Screen.width / 5;
		boxWH.y = 2 * Screen.height / 3;
		
		buttonListPos.x = 0;
		buttonListPos.y = Screen.height / 8;
		
		buttonListWH.x = 7 * Screen.width / 10;
		buttonListWH.y = Screen.height / 8;
		
		// Each value uses integer division before it is stored; on a 1280-pixel-wide screen
		// buttonPos.x is 85, so OnGUI puts the back button at x 170 and the journal button at x
		// 850.
		buttonPos.x = Screen.width / 15;
		buttonPos.y = 8 * Screen.height / 10;
		
		buttonWH.x = Screen.width / 5;
		buttonWH.y = Screen.height / 6;

		//Compensate for the background's size compared to the screen resolution
		aspectRatioCompX = Mathf.Abs((backgroundTexture.width / 2 - Screen.width / 2) / 2);
		aspectRatioCompY = Mathf.Abs((backgroundTexture.height / 2 - Screen.height / 2) / 2);

		//Get Stage data
		levelsUnlocked = StaticVariables.levelsUnlocked;
		customLevels = StaticVariables.customLevels;

		//Instantiate level objects
		int buttonNumber = 0;
		// Index i runs 0 to 9 and doubles as the Levels value; buttonNumber is separate because
		// custom levels take extra rows between story rows.
		for (int i = 0; i < numLevels; i++)
		{
			//Adjust scrolling size
			RectTransform sa = scrollArea.GetComponent<RectTransform>();
			// Every row is 150 units tall, so the content height covers all story and custom rows;
			// with 3 custom levels it becomes 13 * 150 = 1950. The value is the same on each pass.
			sa.sizeDelta = new Vector2(sa.sizeDelta.x, (customLevels.Count + numLevels) * 150);

			GameObject levelButton = Instantiate(levelSelectionPrefab);
			levelButton.transform.SetParent(scrollArea.transform, false);
			// Rows stack downward from the scroll area's anchor, 150 units apart, in the order
			// buttons are created.
			levelButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -(buttonNumber * 150));
			// The sprite is looked up by a name built from the index, e.g. i = 3 gives "Level
			// 3-10"; if no sprite has that name, Find returns null.
			levelButton.GetComponent<Image>().sprite = levelSprites.Find(x => x.name == "Level " + i + "-10");

			//A new variable is needed so the listener doesn't capture the loop variable "i"
			Levels levelToLoad = (Levels)i;

			//Add listener to level select button
			levelButton.GetComponent<Button>().onClick.AddListener(() => ButtonPressed(levelToLoad));

			// An unlocked level becomes clickable and its first child object is hidden; a locked
			// one stays visible but cannot be pressed.
			if (levelsUnlocked[i])
			{
				levelButton.GetComponent<Button>().interactable = true;
				levelButton.transform.GetChild(0).gameObject.SetActive(false);
			}
			else
			{
				levelButton.GetComponent<Button>().interactable = false;
			}

			//Add custom levels after story levles
			buttonNumber++;
			// After story level i (0 to 8), the custom levels tagged with the matching
			// LevelAppearsBefore value are inserted. The Boss entry (i = 9) gets none, so no
			// custom level follows it.
			switch (i)
			{
			case 0:	AddCustomLevelsToList(LevelAppearsBefore.Boss1, ref buttonNumber);	break;
			case 1:	AddCustomLevelsToList(LevelAppearsBefore.Boss2, ref buttonNumber);	break;
			case 2:	AddCustomLevelsToList(LevelAppearsBefore.Boss3, ref buttonNumber);	break;
			case 3:	AddCustomLevelsToList(LevelAppearsBefore.Boss4, ref buttonNumber);	break;
			case 4:	AddCustomLevelsToList(LevelAppearsBefore.Boss5, ref buttonNumber);	break;
			case 5:	AddCustomLevelsToList(LevelAppearsBefore.Boss6, ref buttonNumber);	break;
			case 6:	AddCustomLevelsToList(LevelAppearsBefore.Boss7, ref buttonNumber);	break;
			case 7:	AddCustomLevelsToList(LevelAppearsBefore.Boss8, ref buttonNumber);	break;
			case 8:	AddCustomLevelsToList(LevelAppearsBefore.Boss9, ref buttonNumber);	break;
			}
		}
	}

	/// <summary>
	/// Called by every list button. Story buttons pass no custom data, so currentCustomLevel
	/// becomes null. Custom buttons pass Levels.Custom with their data. Setting loadingScreenUp
	/// makes OnGUI cover the screen until the scene changes.
	/// </summary>
	public void ButtonPressed(Levels levelToLoad, CustomLevelData customLevelToLoad = null)
	{
		StaticVariables.loadingScreenUp = true;
		StaticVariables.currentLevel = levelToLoad;
		StaticVariables.currentCustomLevel = customLevelToLoad;

		// Only the tutorial has its own scene; every other value, Custom included, loads the
		// shared gameplay scene, which reads the choice from StaticVariables.
		if (StaticVariables.currentLevel == Levels.Tutorial)
		{
			StaticVariables.LoadNewLevel("TutorialScene");
		}
		else
		{
			StaticVariables.LoadNewLevel("GamePlayScreen");
		}
	}

	void Update ()
	{
		// Restarts the level-select track when nothing is playing or when another clip, such as
		// the menu music, is loaded.
		if (!soundGuy.BGMAudioSource.isPlaying || soundGuy.BGMAudioSource.clip != soundGuy.levelSelBGM)
		{
			soundGuy.PlayLevelSelBGM ();
		}

		// Only the first touch is read. A drag adds its vertical delta, scaled by 6, to
		// scrollPosition and clears legalTouch.
		if (Input.touchCount > 0)
		{
			Touch touch = Input.touches [0];
			switch (touch.phase)
			{
			case TouchPhase.Began:
				legalTouch = true;
				break;
			case TouchPhase.Moved:
				scrollPosition.y += touch.deltaPosition.y * scrollTouch;
				legalTouch = false;
				break;
			case TouchPhase.Ended:
				if (touch.deltaPosition.x > 0.075f || touch.deltaPosition.y > 0.075f)
				{
					legalTouch = false;
				}
				break;
			}
		}
	}

	void OnGUI ()
	{
		GUI.skin = menuSkin;
		myStyle = GUI.skin.GetStyle ("menuButton");

		//Back to Main Menu Button
		if (GUI.Button (new Rect (2 * buttonPos.x, buttonPos.y, buttonWH.x, buttonWH.y), " ", myStyle))
		{
			// The back button leaves without raising loadingScreenUp, so no loading overlay is
			// drawn for it.
			soundGuy.PlayButtonClickFX ();

			Application.LoadLevel("StartScreen");
		}

		myStyle = GUI.skin.GetStyle ("collectionButton");

		//Limb Journal Button
		if (GUI.Button (new Rect (10 * buttonPos.x, buttonPos.y, buttonWH.x, buttonWH.y), " ", myStyle))
		{
			// Raised before loading so the overlay below is drawn over the buttons; the journal
			// screen clears it in its Awake and Start.
			StaticVariables.loadingScreenUp = true;

			soundGuy.PlayButtonClickFX ();

			Application.LoadLevel ("LimbJournalScreen");
		}

		//If the game is loading up then draw a screen to show this
		if (StaticVariables.loadingScreenUp)
		{
			// Drawn last in OnGUI so it lies over both buttons. The rect overhangs the screen by
			// aspectRatioComp on every side, although that value comes from backgroundTexture, not
			// from this texture.
			GUI.DrawTexture (new Rect (0 - aspectRatioCompX, 0 - aspectRatioCompY, Screen.width + 2 * aspectRatioCompX, Screen.height + 2 * aspectRatioCompY), loadingScreenTexture);
		}
	}

	/// <summary>
	/// Adds one row per custom level tagged with bossNumber, in the order set by
	/// LevelScriptableObject.SortLevels. It advances the caller's row counter through the ref
	/// parameter, so later story rows continue below these.
	/// </summary>
	void AddCustomLevelsToList(LevelAppearsBefore bossNumber, ref int nextButtonPosition)
	{
		//Find all the levels that have the bossNumber
		List<CustomLevelData> levels = customLevels.FindAll (x => x.appearsBefore == bossNumber);

		//Sort the found levels by their level numbers
		LevelScriptableObject.SortLevels (ref levels);

		//Instantiate the levels in
		for (int i = 0; i < levels.Count; ++i)
		{
			GameObject levelButton = Instantiate (levelSelectionPrefab);
			levelButton.transform.SetParent (scrollArea.transform, false);
			levelButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -(nextButtonPosition * 150));
			// The name pairs the tag's integer value plus one with the level's 1-based place in
			// the sorted list; a tag whose value is 2 gives "Level 3-1" for its first level.
			levelButton.GetComponent<Image>().sprite = levelSprites.Find(x => x.name == "Level " + ((int)bossNumber+1) + "-" + (i+1));

			//A new variable is needed so the listener doesn't capture the loop variable "i"
			CustomLevelData customLevelToLoad = levels[i];

			//Add listener to level select button
			levelButton.GetComponent<Button>().onClick.AddListener(() => ButtonPressed(Levels.Custom, customLevelToLoad));

			// Same lock handling as story rows, but the unlock flag comes from each level's own
			// data.
			if (levels[i].isLevelUnlocked)
			{
				levelButton.GetComponent<Button>().interactable = true;
				levelButton.transform.GetChild(0).gameObject.SetActive(false);
			}
			else
			{
				levelButton.GetComponent<Button>().interactable = false;
			}

			nextButtonPosition+= 1;
		}
	}
}
