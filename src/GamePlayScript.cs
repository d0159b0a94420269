/*
 * Runs the in-battle overlay. Each frame it keeps the battle music and ambience playing, and OnGUI
 * draws the lose, win, pause, tutorial-win and settings windows according to static flags. Static
 * counters for swaps, matches, combos and combo multipliers are reset in Start and read when a
 * Gameplay analytics event is sent, which happens once when a win or lose window first draws and
 * on each pause-menu exit. The win windows unlock the next main or custom level and save progress
 * once, then keep the chosen next level until its button is pressed. Buttons move to other scenes
 * through StaticVariables.LoadNewLevel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using System.Linq;

public class GamePlayScript : MonoBehaviour {

	public GUISkin menuSkin;

	public Texture2D borderTexture;

	public Texture2D loadingScreenTexture;

	/// <summary>
	/// Looked up by tag in Start. Update, every button and the settings window use it, so it must
	/// be set before any of them run.
	/// </summary>
	private SoundManager soundGuy;
	/// <summary>
	/// Scratch style, reassigned just before each window or button is drawn; no draw relies on the
	/// value left by an earlier one.
	/// </summary>
	private GUIStyle myStyle;
	/// <summary>
	/// Copied from the SoundManager statics in every Update, so the settings sliders open at the
	/// current volume.
	/// </summary>
	private float FXSoundSlider;
	private float BGMSoundSlider;

	private float screenAspectRatio;
	/// <summary>
	/// How far the loading texture overhangs each screen edge, in pixels, so that it covers the
	/// whole screen when drawn in OnGUI.
	/// </summary>
	private int aspectRatioCompX;
	private int aspectRatioCompY;

	private Vector2 boxWH;
	private Vector2 buttonPos;
	private Vector2 buttonWH;
	private Rect windowRect;
	private Rect settingsRect;

	/// <summary>
	/// Static so they can be raised from outside this instance, and reset to false in Start. Lose,
	/// win, pause and tutorial-win all use window id 0.
	/// </summary>
	internal static bool showLoseWindow;
	internal static bool showWinWindow;
	internal static bool showPauseWindow;
	internal static bool showFirstTutWinWindow;
	internal static bool showSettingsWindow;

	/// <summary>
	/// OnGUI calls a window function several times per frame, once for each GUI event, so this flag
	/// lets the result event go out only once per level.
	/// </summary>
	private static bool dataSent;
	/// <summary>
	/// Like dataSent, this makes unlocking and SaveData run once per level, not on every GUI call.
	/// </summary>
	private static bool endOfLevelSaved;
	public static int numTotalSwaps;
	public static int numTotalMatches;
	public static int numTotalCombos;
	public static int numSwapNonMatch;
	public static int numSwapMatch;
	public static int numSwapCombo;
	/// <summary>
	/// A static list, so it outlives scene loads. Start clears it rather than replacing it.
	/// </summary>
	public static List<float> comboMultiplierInfo;
	/// <summary>
	/// Holds the max, mean, median and mode, in that order, filled by
	/// ComputeComboMultiplierStatistics.
	/// </summary>
	public static float[] comboMultiplierStatistics;
	public static int numEnemyAttack;
	public static int numBlockClear;
	/// <summary>
	/// Start sets this to -1, and it is sent as-is if nothing changes it before the event goes out.
	/// </summary>
	public static int numBlockLeft;

	/// <summary>
	/// Chosen when the win window first draws, but only applied to StaticVariables when the
	/// next-level button is pressed. For main levels nextCustomLevel stays null.
	/// </summary>
	private LevelSelectionScript.Levels nextLevel;
	private CustomLevelData nextCustomLevel;

	public class CompareFloats : IComparer<float>
	{
		/// <summary>
		/// Returns 1 when n1 is larger and -1 otherwise, so equal values also compare as -1.
		/// </summary>
		public int Compare(float n1, float n2)
		{
			if (n1 > n2)
			{
				return 1;
			}
			return -1;
		}
	}

	// Use this for initialization
	void Start () {

		nextLevel = LevelSelectionScript.Levels.Lvl1;
		nextCustomLevel = null;

		// FindGameObjectWithTag returns null when no object has the tag, so GetComponent would
		// then throw here.
		soundGuy = GameObject.FindGameObjectWithTag("SoundManager").GetComponent<SoundManager>();

		//set button position
		buttonPos.x = 91*Screen.width/100;
		// Integer pixel math. On a 1600x900 screen this gives x = 1456 and y = 9.
		buttonPos.y = Screen.height/100;

		//set button WxH
		buttonWH.x = 7*Screen.width/100;
		buttonWH.y = Screen.height/10;


		//border aspect ratio comp
		aspectRatioCompX = Mathf.Abs((borderTexture.width/2-Screen.width/2)/2);
		aspectRatioCompY = Mathf.Abs((borderTexture.height/2-Screen.height/2)/2);

		//set box size/ position
		windowRect = new Rect(3*Screen.width/8, Screen.height/8, Screen.width/4, 4*Screen.height/5);
		settingsRect = new Rect(Screen.width/8, Screen.height/8, 6*Screen.width/8, 6*Screen.height/8);

		//initializes variables for in-game windows
		showLoseWindow = false;
		showWinWindow = false;
		showPauseWindow = false;
		showFirstTutWinWindow = false;
		showSettingsWindow = false;

		//analytic information
		dataSent = false;
		endOfLevelSaved = false;

		numTotalSwaps = 0;
		numTotalMatches = 0;
		numTotalCombos = 0;
		numSwapNonMatch = 0;
		numSwapMatch = 0;
		numSwapCombo = 0;

		if (comboMultiplierInfo == null) {
			comboMultiplierInfo = new List<float>();
		} else {
			comboMultiplierInfo.Clear();
		}

		// A new zeroed array on each level start, so if the statistics can't be computed (empty
		// list), zeros are sent.
		comboMultiplierStatistics = new float[4];

		numEnemyAttack = 0;
		numBlockClear = 0;
		numBlockLeft = -1;

		// The new scene has started, so the loading overlay from the scene change is taken down.
		StaticVariables.loadingScreenUp = false;
	}
	
	// Update is called once per frame
	void Update () {
		// Checked every frame, so the battle track restarts if it stops or if another clip has
		// replaced it.
		if (!soundGuy.BGMAudioSource.isPlaying || soundGuy.BGMAudioSource.clip != soundGuy.battleBGM) {
			soundGuy.PlayBattleBGM();
		}

		if (!soundGuy.AMBAudioSource.isPlaying || soundGuy.AMBAudioSource.clip != soundGuy.battleAMB) {
			soundGuy.PlayBattleAMB();
		}

		FXSoundSlider = SoundManager.volumeFX;
		BGMSoundSlider = SoundManager.volumeBGM;
	}

	void OnGUI() {
		GUI.skin = menuSkin;

		if(showLoseWindow) {
			// Example on a 1600-wide screen: xMin 600 * 7 / 4 = 1050, so the 400-wide window spans
			// 1050 to 1450, right of center. The pause window uses xMin unchanged and stays
			// centered.
			myStyle = GUI.skin.GetStyle("loseScreen");
			//pops up a window if you lose
			GUI.Window(0, new Rect(windowRect.xMin*7/4, windowRect.yMin, windowRect.width, windowRect.height), LoseWindow, " ", myStyle);
		}

		if(showWinWindow) {
			myStyle = GUI.skin.GetStyle("winScreen");
			//pops up a window if you win
			GUI.Window(0, new Rect(windowRect.xMin*7/4, windowRect.yMin, windowRect.width, windowRect.height), WinWindow, " ", myStyle);
		}

		if(showPauseWindow) {
			myStyle = GUI.skin.GetStyle("pauseScreen");
			//pops up a window if you pause
			GUI.Window(0, new Rect(windowRect.xMin*1f, windowRect.yMin, windowRect.width, windowRect.height), PauseWindow, " ", myStyle);
		}

		if(showFirstTutWinWindow) {
			myStyle = GUI.skin.GetStyle("winScreen");
			//pops up a window if you win the first tutorial
			GUI.Window(0, new Rect(windowRect.xMin*7/4, windowRect.yMin, windowRect.width, windowRect.height), TutWinWindow, " ", myStyle);
		}

		// Uses id 1, so it can show on top of the pause window, which has id 0. Its rect equals
		// settingsRect.
		if(showSettingsWindow) {
			myStyle = GUI.skin.GetStyle("window");
			//pops up a window when the settings button is pressed
			GUI.Window(1, new Rect(Screen.width/8, Screen.height/8, 6*Screen.width/8, 6*Screen.height/8), SettingsWindow, " ", myStyle);
		}

		if(StaticVariables.loadingScreenUp) {
			// Drawn last, so it covers any open window. The rect is widened by the overhang on
			// each side.
			GUI.DrawTexture(new Rect(0-aspectRatioCompX, 0-aspectRatioCompY, Screen.width + 2*aspectRatioCompX, Screen.height + 2*aspectRatioCompY), loadingScreenTexture);
		}

	}

	void LoseWindow(int id) {
		if (!dataSent) {
			SendAnalyticsData("Lost");
			dataSent = true;
		}

		myStyle = GUI.skin.GetStyle("restartButton");
		// Button rects are relative to the window: half its width, centered, 15% tall, at 44%, 62%
		// or 80% of its height.
		if (GUI.Button(new Rect(windowRect.width/4, 44*windowRect.height/100, windowRect.width/2, 15*windowRect.height/100), " ", myStyle)) {
			soundGuy.PlayButtonClickFX();
			StaticVariables.LoadNewLevel("GamePlayScreen");

			// Custom levels use their own indicator; other levels use "Boss " plus the enum's
			// integer value; the tutorial overrides both.
			string levelTitle = (StaticVariables.currentLevel == LevelSelectionScript.Levels.Custom) ? StaticVariables.currentCustomLevel.GetLevelIndicator() : "Boss " + (int)StaticVariables.currentLevel;
			if (StaticVariables.currentLevel == LevelSelectionScript.Levels.Tutorial) {
				levelTitle = "Tutorial";
			}

			string eventName = "levelRestarted";
			Dictionary<string,object> eventParameters = new Dictionary<string, object>();

			eventParameters.Add("level", levelTitle);

			Mixpanel.SendEvent(eventName, eventParameters);
		}

		myStyle = GUI.skin.GetStyle("levelButton");
		if (GUI.Button(new Rect(windowRect.width/4, 62*windowRect.height/100, windowRect.width/2, 15*windowRect.height/100), " ", myStyle)) {
			soundGuy.PlayButtonClickFX();
			StaticVariables.LoadNewLevel("LevelSelectionScreen");
		}

		myStyle = GUI.skin.GetStyle("menuButton");
		if (GUI.Button(new Rect(windowRect.width/4, 80*windowRect.height/100, windowRect.width/2, 15*windowRect.height/100), " ", myStyle)) {
			soundGuy.PlayButtonClickFX();
			StaticVariables.LoadNewLevel("StartScreen");
		}
	}

	void WinWindow(int id) {
		if (!dataSent) {
			SendAnalyticsData("Won");
			dataSent = true;
		}

		// A Boss win marks its limb and offers the credits, with no level unlocked.
		if (StaticVariables.currentLevel == LevelSelectionScript.Levels.Boss) {
			if (!endOfLevelSaved) {
				// The limb index counts down from 9 by the enum value. For example, a value of 3
				// marks index 6.
				StaticVariables.limbsCollected[9-(int)StaticVariables.currentLevel] = true;
				StaticVariables.SaveData();
				endOfLevelSaved = true;
			}

			myStyle = GUI.skin.GetStyle("creditsButton");
			if (GUI.Button(new Rect(windowRect.width/4, 45*windowRect.height/100, windowRect.width/2, 15*windowRect.height/100), " ", myStyle)) {
				soundGuy.PlayButtonClickFX();
				StaticVariables.LoadNewLevel("CreditsScreen");
			}
		} else {
			if (!endOfLevelSaved) {
				if (StaticVariables.currentLevel == LevelSelectionScript.Levels.Custom) {
					// Collects the custom levels that sit in front of the same main level as the
					// current one, then sorts them so their order matches play order.
					List<CustomLevelData> currentLevels = StaticVariables.customLevels.FindAll(x => x.appearsBefore == StaticVariables.currentCustomLevel.appearsBefore);
					LevelScriptableObject.SortLevels(ref currentLevels);
					int result = currentLevels.IndexOf(StaticVariables.currentCustomLevel);
					// Beating the last custom level of its group, in sorted order, unlocks the
					// main level that follows the group's appearsBefore level. Any other position
					// unlocks the next level of the group.
					if (result == currentLevels.Count-1) {
						StaticVariables.levelsUnlocked[(int)StaticVariables.currentCustomLevel.appearsBefore+1] = true;
						// The cast binds before the + 1, so this is the enum value one past
						// appearsBefore, the same level unlocked on the line above.
						nextLevel = (LevelSelectionScript.Levels)(int)StaticVariables.currentCustomLevel.appearsBefore+1;
					} else {
						// CustomLevelData is a reference type, so this sets the flag on the shared
						// object that StaticVariables.customLevels also holds.
						currentLevels[result+1].isLevelUnlocked = true;
						nextLevel = LevelSelectionScript.Levels.Custom;
						nextCustomLevel = currentLevels[result+1];
					}
				} else {
					// After a main level, any custom levels placed before it come first. The
					// earliest in sorted order is unlocked and becomes next; otherwise the next
					// main level is. The limb is marked either way.
					List<CustomLevelData> nextLevels = StaticVariables.customLevels.FindAll(x => (int)x.appearsBefore == (int)StaticVariables.currentLevel);
					LevelScriptableObject.SortLevels(ref nextLevels);
					if (nextLevels.Count > 0) {
						StaticVariables.customLevels[StaticVariables.customLevels.IndexOf(nextLevels[0])].isLevelUnlocked = true;
						StaticVariables.limbsCollected[9-(int)StaticVariables.currentLevel] = true;
						nextLevel = LevelSelectionScript.Levels.Custom;
						nextCustomLevel = StaticVariables.customLevels[StaticVariables.customLevels.IndexOf(nextLevels[0])];
					} else {
						StaticVariables.levelsUnlocked[(int)StaticVariables.currentLevel + 1] = true;
						StaticVariables.limbsCollected[9-(int)StaticVariables.currentLevel] = true;
						nextLevel = (LevelSelectionScript.Levels)(int)StaticVariables.currentLevel + 1;
					}
				}

				// Saved once, after every unlock flag above is set.
				StaticVariables.SaveData();
				endOfLevelSaved = true;
			}

			myStyle = GUI.skin.GetStyle("nextLevelButton");
			if (GUI.Button(new Rect(windowRect.width/4, 45*windowRect.height/100, windowRect.width/2, 15*windowRect.height/100), " ", myStyle)) {
				soundGuy.PlayButtonClickFX();
				StaticVariables.currentLevel = nextLevel;
				// Both are applied, so moving to a main level also clears any earlier custom
				// level.
				StaticVariables.currentCustomLevel = nextCustomLevel;
				StaticVariables.LoadNewLevel("GamePlayScreen");
			}
		}

		myStyle = GUI.skin.GetStyle("collectionButton");
		if (GUI.Button(new Rect(windowRect.width/4, 62*windowRect.height/100, windowRect.width/2, 15*windowRect.height/100), " ", myStyle)) {
			soundGuy.PlayButtonClickFX();
			StaticVariables.LoadNewLevel("LimbJournalScreen");
		}

		myStyle = GUI.skin.GetStyle("menuButton");
		if (GUI.Button(new Rect(windowRect.width/4, 80*windowRect.height/100, windowRect.width/2, 15*windowRect.height/100), " ", myStyle)) {
			soundGuy.PlayButtonClickFX();
			StaticVariables.LoadNewLevel("StartScreen");
		}
	}

	void TutWinWindow(int id) {
		if (!dataSent) {
			SendAnalyticsData("Won");
			dataSent = true;
		}

		// Unlocks as a main-level win does, but sets no next level, since this window offers no
		// next-level button.
		if (!endOfLevelSaved) {

			List<CustomLevelData> nextLevels = StaticVariables.customLevels.FindAll(x => (int)x.appearsBefore == (int)StaticVariables.currentLevel);
			LevelScriptableObject.SortLevels(ref nextLevels);
			if (nextLevels.Count > 0) {
				StaticVariables.customLevels[StaticVariables.customLevels.IndexOf(nextLevels[0])].isLevelUnlocked = true;
				StaticVariables.limbsCollected[9-(int)StaticVariables.currentLevel] = true;
			} else {
				StaticVariables.levelsUnlocked[(int)StaticVariables.currentLevel + 1] = true;
				StaticVariables.limbsCollected[9 - (int)StaticVariables.currentLevel] = true;
			}

			StaticVariables.SaveData();
			endOfLevelSaved = true;
		}

		myStyle = GUI.skin.GetStyle("collectionButtonTutorial");
		if (GUI.Button(new Rect(windowRect.width/4, 44*windowRect.height/100, windowRect.width/2, 15*windowRect.height/100), " ", myStyle)) {
			// The overlay is raised before loading so it covers the scene change; Start in the
			// next gameplay scene lowers it.
			StaticVariables.loadingScreenUp = true;
			showFirstTutWinWindow = false;
			soundGuy.PlayButtonClickFX();
			StaticVariables.LoadNewLevel("LimbJournalScreen");
		}
		
		myStyle = GUI.skin.GetStyle("levelButtonDisabled");
		// Shown as disabled; the click result is ignored.
		GUI.Button(new Rect(windowRect.width/4, 62*windowRect.height/100, windowRect.width/2, 15*windowRect.height/100), " ", myStyle);
		
		myStyle = GUI.skin.GetStyle("menuButtonDisabled");
		GUI.Button(new Rect(windowRect.width/4, 80*windowRect.height/100, windowRect.width/2, 15*windowRect.height/100), " ", myStyle);
				
	}

	void PauseWindow(int id) {
		myStyle = GUI.skin.GetStyle("continueButton");
		if (GUI.Button(new Rect(windowRect.width/4, 44*windowRect.height/100, windowRect.width/2, 15*windowRect.height/100), " ", myStyle)) {
			// Resuming undoes the pause: it unfreezes the pieces, resets the board's block
			// restrictions and sets timeScale back to 1.
			LimbThrowingPieceBehavior.freeze = false;
			GameObject.FindGameObjectWithTag("GameController").GetComponent<BoardBehavior>().ResetBlockRestrictions();
			Time.timeScale = 1;
			soundGuy.PlayButtonClickFX();
			showPauseWindow = false;
		}

		myStyle = GUI.skin.GetStyle("settingsButton");
		if (GUI.Button(new Rect(windowRect.width/4, 62*windowRect.height/100, windowRect.width/2, 15*windowRect.height/100), " ", myStyle)) {
			Debug.Log("ran");
			// Sends a Gameplay event marked "Left" on each click; dataSent is not set here.
			SendAnalyticsData("Left");
			soundGuy.PlayButtonClickFX();
			showSettingsWindow = true;
        }

		myStyle = GUI.skin.GetStyle("menuButton");
		if (GUI.Button(new Rect(windowRect.width/4, 80*windowRect.height/100, windowRect.width/2, 15*windowRect.height/100), " ", myStyle)) {
			Debug.Log("ran");
			SendAnalyticsData("Left");
			// Time.timeScale is global and survives scene loads, so the pause is undone before
			// leaving.
			LimbThrowingPieceBehavior.freeze = false;
			GameObject.FindGameObjectWithTag("GameController").GetComponent<BoardBehavior>().ResetBlockRestrictions();
			Time.timeScale = 1;
			soundGuy.PlayButtonClickFX();
			
			if (StaticVariables.currentLevel == LevelSelectionScript.Levels.Tutorial) {
				string eventName = "Quit Tutorial";
				Dictionary<string,object> eventParameters = new Dictionary<string, object>();
				// Tutorial progress is read from the AfterFirstWinSequence component on this same
				// object.
				eventParameters.Add("Tutorial part progress", GetComponent<AfterFirstWinSequence>().Mixpanel_tutorialPartCompleted);
				Mixpanel.SendEvent(eventName, eventParameters);
			}

		    StaticVariables.LoadNewLevel("StartScreen");
        }
	}

	void SettingsWindow(int id) {
		
		//checks if FX sound is on
		if(!soundGuy.FXAudioSource.mute){
			//gives the button the sound style
			myStyle = GUI.skin.GetStyle("soundButton");
		}
		else {
			//gives the button the mute sound style
			myStyle = GUI.skin.GetStyle("soundButtonMute"); 
		}
		
		//lets you mute the FX sounds for the game
		if (GUI.Button(new Rect(settingsRect.width/8, 25*settingsRect.height/100, settingsRect.width/8, settingsRect.height/6), " ", myStyle)) {
			// Flips the mute state, then plays the click through the FX source as it now stands.
			if(!soundGuy.FXAudioSource.mute){
				soundGuy.FXAudioSource.mute = true;
			}
			else {
				soundGuy.FXAudioSource.mute = false;
			}
			soundGuy.PlayButtonClickFX();
		}
		
		//horizontal slider for the FX volume
		FXSoundSlider = GUI.HorizontalSlider(new Rect(settingsRect.width/4, 31*settingsRect.height/100, 60*settingsRect.width/100, settingsRect.height/25),
		                                     FXSoundSlider, 0.0F, 1.0F);
		
		// Written on every GUI call, so volume changes take effect while the slider moves.
		SoundManager.volumeFX = FXSoundSlider;
		
		//checks if BGM sound is on
		if(!soundGuy.BGMAudioSource.mute){
			//gives the button the music style
			myStyle = GUI.skin.GetStyle("musicButton");
		}
		else {
			//gives the button the mute music style
			myStyle = GUI.skin.GetStyle("musicButtonMute"); 
		}
		
		//lets you mute the BGM sounds for the game
		if (GUI.Button(new Rect(settingsRect.width/8, 51*settingsRect.height/100, settingsRect.width/8, settingsRect.height/6), " ", myStyle)) {
			if(!soundGuy.BGMAudioSource.mute){
				soundGuy.BGMAudioSource.mute = true;
			}
			else {
				soundGuy.BGMAudioSource.mute = false;
			}
			soundGuy.PlayButtonClickFX();
		}
		
		//horizontal slider for the BGM volume
		BGMSoundSlider = GUI.HorizontalSlider(new Rect(settingsRect.width/4, 59*settingsRect.height/100, 60*settingsRect.width/100, settingsRect.height/25),
		                                     BGMSoundSlider, 0.0F, 0.4F);
		
		SoundManager.volumeBGM = BGMSoundSlider;

		//clicking closes the settings window
		myStyle = GUI.skin.GetStyle("closeButton");
		if(GUI.Button(new Rect(37*settingsRect.width/100, 73*settingsRect.height/100, 25*settingsRect.width/100, 17*settingsRect.height/100), " ", myStyle)){
			//saves the new game volume information
			StaticVariables.SaveData();
			showSettingsWindow = false;
			soundGuy.PlayButtonClickFX();
		}
	}

	void SendAnalyticsData(string _winlose) {

		// Runs first so the statistics array is current. With no recorded combos it keeps its
		// earlier values.
		ComputeComboMultiplierStatistics();

		string levelTitle = (StaticVariables.currentLevel == LevelSelectionScript.Levels.Custom) ? StaticVariables.currentCustomLevel.GetLevelIndicator() : "Boss " + (int)StaticVariables.currentLevel;
		if (StaticVariables.currentLevel == LevelSelectionScript.Levels.Tutorial) {
			levelTitle = "Tutorial";
		}

		string eventName = "Gameplay";
		Dictionary<string,object> eventParameters = new Dictionary<string, object>();

		eventParameters.Add("level", levelTitle);
		eventParameters.Add("winlose", _winlose);
		eventParameters.Add("totalSwaps", numTotalSwaps);
		eventParameters.Add("totalMatches", numTotalMatches);
		eventParameters.Add("totalCombos", numTotalCombos);
		
		eventParameters.Add("totalSwapNonMatch", numSwapNonMatch);
		eventParameters.Add("totalSwapMatch", numSwapMatch);
		eventParameters.Add("totalSwapCombo", numSwapCombo);

		eventParameters.Add("maxComboMult", comboMultiplierStatistics[0]);
		eventParameters.Add("meanComboMult", comboMultiplierStatistics[1]);
		eventParameters.Add("medianComboMult", comboMultiplierStatistics[2]);
		eventParameters.Add("modeComboMult", comboMultiplierStatistics[3]);

		eventParameters.Add("numBlockClear", numBlockClear);
		eventParameters.Add("numBlockLeft", numBlockLeft);
		eventParameters.Add("numEnemyAttack", numEnemyAttack);

		// Play time comes from the SpawnBlockAbstract component on the same object.
		eventParameters.Add("Time into level (seconds)", GetComponent<SpawnBlockAbstract>().levelPlayTime);
		
		Mixpanel.SendEvent(eventName, eventParameters);

		// Only "Boss 1" to "Boss 9" titles send a completion event, and "Boss 9" sends
		// FinalBossCompleted. Tutorial and custom titles match none.
		if (_winlose == "Won") {
			Dictionary<string,object> eventParametersEmpty = new Dictionary<string, object>();

			if (levelTitle == "Boss 1") {
				Mixpanel.SendEvent("Boss1Completed", eventParametersEmpty);
			} else if (levelTitle == "Boss 2") {
				Mixpanel.SendEvent("Boss2Completed", eventParametersEmpty);
			} else if (levelTitle == "Boss 3") {
				Mixpanel.SendEvent("Boss3Completed", eventParametersEmpty);
			} else if (levelTitle == "Boss 4") {
				Mixpanel.SendEvent("Boss4Completed", eventParametersEmpty);
			} else if (levelTitle == "Boss 5") {
				Mixpanel.SendEvent("Boss5Completed", eventParametersEmpty);
			} else if (levelTitle == "Boss 6") {
				Mixpanel.SendEvent("Boss6Completed", eventParametersEmpty);
			} else if (levelTitle == "Boss 7") {
				Mixpanel.SendEvent("Boss7Completed", eventParametersEmpty);
			} else if (levelTitle == "Boss 8") {
				Mixpanel.SendEvent("Boss8Completed", eventParametersEmpty);
			} else if (levelTitle == "Boss 9") {
				Mixpanel.SendEvent("FinalBossCompleted", eventParametersEmpty);
			}
		}
	}

	void ComputeComboMultiplierStatistics() {
		try {
			// Max and Average throw InvalidOperationException on an empty list; the catch below
			// then leaves the array unchanged.
			float maxValue = comboMultiplierInfo.Max();
			float meanValue = comboMultiplierInfo.Average();

			int count = comboMultiplierInfo.Count();
			int mid = (comboMultiplierInfo.Count()/2);

			List<float> sortedNumbers = new List<float>();
			// Insertion sort: each value goes after every leading element smaller than it, so it
			// lands ahead of equal values. For example, [3, 1, 2] becomes [3], then [1, 3], then
			// [1, 2, 3].
			foreach (float val in comboMultiplierInfo) {
				int count2 = 0;
				for (int i = 0; i < sortedNumbers.Count; i++) {
					if (val > sortedNumbers[i]) {
						count2 += 1;
					} else {
						break;
					}
				}
				sortedNumbers.Insert(count2, val);
			}

			float medValue;
			// For 4 values, mid is 2, so the median is the mean of sorted positions 1 and 2. For 5
			// values it is position 2.
			if (count % 2 == 0) {
				medValue = (sortedNumbers.ElementAt(mid) + sortedNumbers.ElementAt(mid-1)) /2.0f;
			} else {
				medValue = sortedNumbers.ElementAt(mid);
			}

			float highestFloatValue = -1;
			List<int> roundedSortedNumbers = new List<int>();

			// The mode is taken over values rounded to whole numbers; Mathf.RoundToInt sends .5 to
			// the even neighbor. Example: [1.4, 1.6, 2.2] rounds to 1, 2, 2, so the mode is 2.
			foreach (float val in sortedNumbers) {
				roundedSortedNumbers.Add(Mathf.RoundToInt(val));
			}

			Dictionary<int, int> tempElements = new Dictionary<int, int>();
			foreach (int val in roundedSortedNumbers) {
				if (tempElements.ContainsKey(val)) {
					tempElements[val] +=1;
				} else {
					tempElements[val] = 1;
				}
			}

			int numHighestValue = -1;
			foreach (KeyValuePair<int,int> entry in tempElements) {
				// Strict >, so on a tie the first entry the dictionary enumerates keeps the mode.
				if (entry.Value > numHighestValue) {
					numHighestValue = entry.Value;
					highestFloatValue = entry.Key;
				}
			}

			comboMultiplierStatistics[0] = maxValue;
			comboMultiplierStatistics[1] = meanValue;
			comboMultiplierStatistics[2] = medValue;
			comboMultiplierStatistics[3] = highestFloatValue;
		} catch(System.InvalidOperationException){
			Debug.Log("InvalidOperationException run");
		}
	}
}
