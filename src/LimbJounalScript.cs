/*
 * Shows the player's collected limbs as pictures and their unlocked combos as a scrolling list,
 * where tapping a combo opens a detail window. Start lays everything out from the screen size,
 * picks tutorial-character positions and a speech-bubble sprite by aspect ratio, and copies combo
 * details from StaticVariables.comboDictionary into listComboInfo in the same order as
 * playerUnlockedCombos. OnGUI draws whichever parts the public show flags enable. While
 * lakTutorialPart is set, it also pins the character held by AfterFirstWinSequence beside the
 * visible panel. Update keeps menu music playing and tracks touch drags, which the combo buttons
 * check before reacting.
 */
using UnityEngine;
using System.Collections.Generic;

public class LimbJounalScript : MonoBehaviour 
{
	public GUISkin menuSkin;
	public Texture2D backgroundTexture;
	public Texture2D[] comboIcons;
	public Texture2D[] limbIcons;
	public Texture2D[] limbCollectionTextures;
	
	private SoundManager soundGuy;
	private GUIStyle myStyle;
	private float scrollTouch;
	private Vector2 scrollPosition = Vector2.zero;
	private bool legalTouch;
	/// <summary>
	/// Size of the limb arrays; limbsCollectedRect, limbCollectionTextures and the array from
	/// StaticVariables.limbsCollected are all indexed 0 to 9.
	/// </summary>
	private int numCollectedLimbs = 10;
	
	private float screenAspectRatio;
	private int aspectRatioCompX;
	private int aspectRatioCompY;

	private Vector2 buttonPos;
	private Vector2 buttonWH;
	private Vector2 boxPos;
	private Vector2 boxWH;
	private Vector2 boxListPos;
	private Vector2 boxListWH;
	private bool[] limbsCollected;
	private Rect[] limbsCollectedRect;
	
	//Combo Window
	private int numCombos;
	/// <summary>
	/// Centred on screen: a quarter of the width in from the left and half the width wide.
	/// </summary>
	private Rect windowRect;
	private bool showInfoWindow;
	/// <summary>
	/// Details shown in the popup, filled by GetInfoForWindow just before showInfoWindow is set.
	/// </summary>
	private StaticVariables.ComboInfo windowComboInfo;
	/// <summary>
	/// Parallel to StaticVariables.playerUnlockedCombos: entry i describes combo i, so the row
	/// drawing indexes both lists with the same i.
	/// </summary>
	private List<StaticVariables.ComboInfo> listComboInfo;
	private int numComboClicked;

	private AfterFirstWinSequence afws;

	/// <summary>
	/// These three flags each gate one part of OnGUI; Start sets them all true.
	/// </summary>
	public bool showComboJournal;
	public bool showLimbJournal;
	public bool showButtons;

	/// <summary>
	/// World positions for the character, chosen in Start by aspect ratio and applied in OnGUI
	/// while lakTutorialPart is on.
	/// </summary>
	internal Vector3 lakProgressPos;
	internal Vector3 lakComboPos;
	public RenderTexture cameraRT;
	public Rect blackoutRect;
	public bool lakTutorialPart;
	public bool constrictLakPosition;
	/// <summary>
	/// When false, the screen buttons are still drawn and still take clicks, but their actions are
	/// skipped.
	/// </summary>
	internal bool canInteractWithScreen;
	
	void Awake ()
	{
		// Capacity only; entries are added in Start. Clearing loadingScreenUp here ends the
		// overlay that the level-select screen raised before loading this scene.
		listComboInfo = new List<StaticVariables.ComboInfo> (StaticVariables.playerUnlockedCombos.Count);
		StaticVariables.loadingScreenUp = false;
	}

	void Start () 
	{
		// Multiplying by 1f forces floating-point division; 1280x720 gives 1.777.
		screenAspectRatio = (Screen.width * 1f) / (Screen.height * 1f);

		showComboJournal = true;
		showLimbJournal = true;
		showButtons = true;
		canInteractWithScreen = true;
		constrictLakPosition = true;

		afws = gameObject.GetComponent<AfterFirstWinSequence> ();

		//Create the black outs around the screen
		float modifier = screenAspectRatio/((16f)/9f);
		// Doubles until it reaches the smaller screen side, giving the smallest power of two at
		// least that large; on 1280x720 it stops at 1024, after 512.
		int lakBackPosBigger = 1;
		for (; lakBackPosBigger < Screen.width && lakBackPosBigger < Screen.height; lakBackPosBigger *= 2)
		{
		}
		// The integer difference is halved before it becomes a float. On 1280x720 this gives x =
		// 128 and y = (720 - 1024) / 2 = -152, so the square overhangs the top and bottom.
		float xToCenterScreen = (Screen.width - lakBackPosBigger) / 2;
		float yToCenterScreen = (Screen.height - lakBackPosBigger) / 2;
		blackoutRect = new Rect (xToCenterScreen, yToCenterScreen, lakBackPosBigger, lakBackPosBigger);
		float xPosConstrictionLeft = Mathf.Lerp (xToCenterScreen + lakBackPosBigger, xToCenterScreen + lakBackPosBigger - (Screen.width / 4), modifier);
		float xPosConstrictionRight = Mathf.Lerp (xToCenterScreen + (Screen.width / 2), xToCenterScreen, modifier);

		// Must exist in the scene, with a child of the given name, or the calls below throw.
		GameObject listener = GameObject.FindGameObjectWithTag ("SpeechBubble");

		//User Appropriate Sprites + Textures
		if (modifier < 0.9f)
		{
			// modifier is the screen's aspect ratio divided by 16:9; 4:3 gives 0.75, so screens
			// clearly narrower than 16:9 take this branch and use the mirrored speech bubble moved
			// to a fixed spot.
			lakComboPos = new Vector3 (4.6178f, 1.8917f, -4.86f);
			lakProgressPos = new Vector3 (7.16f, 1.8917f, -4.86f);

			listener.transform.FindChild ("Speech_Bubble_Backwards").GetComponent<SpriteRenderer> ().enabled = true;
			listener.GetComponent<SpriteRenderer> ().enabled = false;
			listener.transform.localPosition = new Vector3 (-1.0985f, 2.924f, 0f);
		}
		else 
		{
			lakComboPos = new Vector3 (4.2f, 2.5506f, -4.86f);
			lakProgressPos = new Vector3 (7.7636f, 2.5506f, -4.86f);

			listener.transform.FindChild ("Speech_Bubble_Backwards").GetComponent<SpriteRenderer> ().enabled = false;
			listener.GetComponent<SpriteRenderer> ().enabled = true;
		}

		scrollTouch = 1f;
		scrollTouch = 6f;
		soundGuy = GameObject.FindGameObjectWithTag ("SoundManager").GetComponent<SoundManager> ();
		
		//Set up box positions
		buttonPos.x = Screen.width / 15;
		buttonPos.y = 8 * Screen.height / 10;

		buttonWH.x = Screen.width / 5;
		buttonWH.y = Screen.height / 6;

		boxPos.x = Screen.width / 15;
		boxPos.y = Screen.height / 10;
		
		boxWH.x = Screen.width / 6;
		boxWH.y = 2 * Screen.height / 3;

		boxListPos.x = 0;
		boxListPos.y = Screen.height / 10;
		
		boxListWH.x = 2 * Screen.width / 5;
		boxListWH.y = Screen.height / 6;

		limbsCollected = new bool[numCollectedLimbs];
		limbsCollectedRect = new Rect[numCollectedLimbs];

		//Initialize for ease of use
		limbsCollectedRect[0] = new Rect (85 * boxWH.x / 100, 14 * boxWH.y / 100, 31 * boxWH.x / 100, 15 * boxWH.y / 100);
		// Each rect is a fraction of boxWH and is relative to the progress-box group begun in
		// OnGUI, so the pictures scale with the screen; some heights divide by 70 and others by
		// 100.
		limbsCollectedRect[1] = new Rect (38 * boxWH.x / 100, 30 * boxWH.y / 70, 36 * boxWH.x / 100, 21 * boxWH.y / 100);
		limbsCollectedRect[2] = new Rect (61 * boxWH.x / 100, 21 * boxWH.y / 70, 27 * boxWH.x / 100, 17 * boxWH.y / 100);
		limbsCollectedRect[3] = new Rect (127 * boxWH.x / 100, 31 * boxWH.y / 70, 35 * boxWH.x / 100, 19 * boxWH.y / 100);
		limbsCollectedRect[4] = new Rect (115 * boxWH.x / 100, 22 * boxWH.y / 70, 23 * boxWH.x / 100, 17 * boxWH.y / 100);
		limbsCollectedRect[5] = new Rect (75 * boxWH.x / 100, 27 * boxWH.y / 100, 52 * boxWH.x / 100, 28 * boxWH.y / 100);
		limbsCollectedRect[6] = new Rect (81 * boxWH.x / 100, 33 * boxWH.y / 70, 28 * boxWH.x / 100, 26 * boxWH.y / 100);
		limbsCollectedRect[7] = new Rect (64 * boxWH.x / 100, 47 * boxWH.y / 70, 36 * boxWH.x / 100, 25 * boxWH.y / 100);
		limbsCollectedRect[8] = new Rect (96 * boxWH.x / 100, 33 * boxWH.y / 70, 28 * boxWH.x / 100, 25 * boxWH.y / 100);
		limbsCollectedRect[9] = new Rect (101 * boxWH.x / 100, 47 * boxWH.y / 70, 36 * boxWH.x / 100, 25 * boxWH.y / 100);

		// Cached because InfoWindow lays out its contents as fractions of this rect's width and
		// height.
		windowRect = new Rect (Screen.width / 4 , Screen.height / 8, Screen.width / 2, 3 * Screen.height / 5);

		//Font size scaling
		menuSkin.textField.fontSize = (int) (Screen.height * 0.045f);
		// Writes into the shared skin asset, so the sizes follow the screen height: 720 pixels
		// gives 32 for text fields and 25 for text areas after truncation.
		menuSkin.textArea.fontSize = (int) (Screen.height * 0.035f);

		//Compensate for the background's size compared to the screen resolution
		aspectRatioCompX = Mathf.Abs((backgroundTexture.width / 2 - Screen.width / 2) / 2);
		aspectRatioCompY = Mathf.Abs((backgroundTexture.height / 2 - Screen.height / 2) / 2);
		
		// Builds listComboInfo in list order and counts the rows; numCombos sets the scroll view's
		// content height.
		for (int i = 0; i < StaticVariables.playerUnlockedCombos.Count; i++)
		{
			GetInfoForComboList(StaticVariables.playerUnlockedCombos[i], i);
			numCombos++;
		}

		// Replaces the array allocated above with the shared one, so OnGUI reads the current
		// collection state.
		limbsCollected = StaticVariables.limbsCollected;

		numComboClicked = 0;
		StaticVariables.loadingScreenUp = false;
	}

	void Update ()
	{
		if (!soundGuy.BGMAudioSource.isPlaying || soundGuy.BGMAudioSource.clip != soundGuy.menuBGM)
		{
			soundGuy.PlayMenuBGM ();
		}

		// Began marks a possible tap and Moved cancels it while scrolling by the drag. With no
		// touch input at all, legalTouch stays false, so the combo rows ignore presses.
		if (Input.touchCount > 0)
		{
			Touch touch = Input.touches[0];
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

		//Draw complete journal
		if (showButtons)
		{
			// Drawn first so every later control lies on top; the rect overhangs each edge by the
			// aspectRatioComp amounts.
			GUI.DrawTexture (new Rect (0 - aspectRatioCompX, 0 - aspectRatioCompY, Screen.width + 2 * aspectRatioCompX, Screen.height + 2 * aspectRatioCompY), backgroundTexture);
			
			//This is the back button
			myStyle = GUI.skin.GetStyle ("menuButton");
			// The press test runs before canInteractWithScreen is checked, so a click on a blocked
			// button is taken but does nothing.
			if (GUI.Button (new Rect (2 * buttonPos.x, buttonPos.y, buttonWH.x, buttonWH.y), " ", myStyle) && canInteractWithScreen)
			{
				soundGuy.PlayButtonClickFX ();
				
				Application.LoadLevel("StartScreen");
			}
			
			//This is the level button
			myStyle = GUI.skin.GetStyle ("levelButton");
			if (GUI.Button (new Rect (10 * buttonPos.x, buttonPos.y, buttonWH.x, buttonWH.y), " ", myStyle) && canInteractWithScreen)
			{
				soundGuy.PlayButtonClickFX ();
				
				Application.LoadLevel("LevelSelectionScreen");
			}
		}

		if (showLimbJournal)
		{
			//This is the LIMB PROGRESS BOX
			myStyle = GUI.skin.GetStyle ("progressBox");
			// The group is two box widths wide, and the limb rects are offset from its corner.
			GUI.BeginGroup (new Rect (boxPos.x, boxPos.y, 2 * boxWH.x, boxWH.y));
			
			GUI.Box (new Rect (0, 0, 2 * boxWH.x, boxWH.y), " ", myStyle);
			
			//Limb Picture Drawing
			for (int i = numCollectedLimbs - 1; i >= 0; i--)
			{
				//Draw the correct ones based on the unlocks
				if (limbsCollected[i])
				{
					// The loop runs from index 9 down to 0, so lower indexes are drawn last and
					// sit on top where pictures overlap.
					GUI.DrawTexture(limbsCollectedRect[i], limbCollectionTextures[i]);
				}
			}

			GUI.EndGroup ();
		}

		if (showComboJournal)
		{
			//This is the COMBO BOX
			myStyle = GUI.skin.GetStyle ("comboBox");
			GUI.Box (new Rect (7 * boxPos.x, boxPos.y, 3 * boxWH.x, boxWH.y), " ", myStyle);

			//This is the Combo Info Window
			if (showInfoWindow)
			{
				myStyle = GUI.skin.GetStyle ("window");
				// Window id 0, drawn by InfoWindow and shown until its close button clears
				// showInfoWindow.
				GUI.Window (0, windowRect, InfoWindow, " ", myStyle); 
			}

			//This is the combo info scroll box
			scrollPosition = GUI.BeginScrollView (new Rect (8 * boxPos.x, 2 * boxPos.y, boxListWH.x, 3 * boxListWH.y), scrollPosition, new Rect(0, 0, boxListWH.x - 16, numCombos * boxListWH.y), false, true);

			// The content rect starts 16 pixels narrower than the view to leave room for the
			// always-shown vertical bar, and is one boxListWH.y row high per combo.
			myStyle = GUI.skin.GetStyle ("comboTextBox");
			
			for (int i = 0; i < StaticVariables.playerUnlockedCombos.Count; i++)
			{
				//set up the group to draw all the elements for the next combo unlock
				GUI.BeginGroup (new Rect(0, (i * boxListWH.y), boxListWH.x - 32, boxListWH.y));

				// Each row is a full-size button inside its own group at i * boxListWH.y. It opens
				// the popup only for a touch that began without dragging and while interaction is
				// allowed.
				if (GUI.Button (new Rect (0 , 0, boxListWH.x - 32, boxListWH.y), " ", myStyle) && legalTouch && canInteractWithScreen)
				{
					GetInfoForWindow(StaticVariables.playerUnlockedCombos[i]);
					numComboClicked++;
					showInfoWindow = true;
					soundGuy.PlayButtonClickFX ();
				}
				// Text offsets are relative to the row's group.
				GUI.Label (new Rect(boxListWH.x / 5 - 35, boxListWH.y / 8, 3 * boxListWH.x / 4, boxListWH.y / 3), listComboInfo[i].comboName, "textfield");

				for (int j = 0; j < listComboInfo[i].comboLimbs.Count; j++)
				{
					// Icons start two eighths of the row width in and step one eighth per limb;
					// each limb enum value, cast to int, indexes limbIcons.
					GUI.DrawTexture(new Rect((j + 2) * boxListWH.x / 8 - 35, boxListWH.y / 2, 2 * boxListWH.y / 5, 2 * boxListWH.y / 5), limbIcons[(int)listComboInfo[i].comboLimbs[j]]);
				}
				GUI.EndGroup();
			}
			
			GUI.EndScrollView ();
		}

		//For the tutorial to move Lak out of the way for the Limb Journal screen and Combo screen
		if (lakTutorialPart)
		{
			// The combo panel takes priority: the limb-panel position applies only when the combo
			// journal is hidden.
			if (showComboJournal)
			{
				if (constrictLakPosition)
				{
					afws.lak.transform.position = lakComboPos;
					// The negative x scale mirrors the character. It is set again on every OnGUI
					// call, so other movement is overwritten while constrictLakPosition is true.
					afws.lak.transform.localScale = new Vector3 (-0.3986999f, 0.3986999f, 0.3986999f);
				}
			}
			else if (showLimbJournal)
			{
				if (constrictLakPosition)
				{
					afws.lak.transform.position = lakProgressPos;
					afws.lak.transform.localScale = new Vector3 (0.3986999f, 0.3986999f, 0.3986999f);
				}
			}
		}
	}

	/// <summary>
	/// Callback for GUI.Window; every rect here is relative to the window, sized from windowRect.
	/// </summary>
	void InfoWindow (int id)
	{
		//This is the combo name
		GUI.Label (new Rect(4 * windowRect.width / 10 - 40, windowRect.height / 4, windowRect.width / 2, windowRect.height / 5), windowComboInfo.comboName, "textfield");

		//This is the combo description
		GUI.Label (new Rect(4 * windowRect.width / 10 - 40, 35 * windowRect.height / 100, windowRect.width / 2, windowRect.height/2), windowComboInfo.comboDesc, "textarea");
		
		//This is the combo modifier
		GUI.Label (new Rect(4 * windowRect.width / 10, 65 * windowRect.height / 100, windowRect.width / 2, windowRect.height / 5), "Damage Modifier: x" + windowComboInfo.comboPointMod, "textfield");
		
		//This will be the list of limbs to show what this combo uses
		for (int i = 0; i < windowComboInfo.comboLimbs.Count; i++)
		{
			// Limb icons begin four tenths across and step one tenth each, so about six fit before
			// passing the right edge.
			GUI.DrawTexture(new Rect((i + 4) * windowRect.width / 10, 75 * windowRect.height / 100, windowRect.width / 11, windowRect.width / 11), limbIcons[(int)windowComboInfo.comboLimbs[i]]);
		}
		
		//The button to close this window
		myStyle = GUI.skin.GetStyle ("closeButton");
		// Closing only hides the popup; windowComboInfo keeps its last value until another row is
		// pressed.
		if (GUI.Button (new Rect (windowRect.width / 10, 7 * windowRect.height / 10, windowRect.width / 4, windowRect.height / 5), " ", myStyle))
		{
			soundGuy.PlayButtonClickFX ();
			showInfoWindow = false;
		}
	}

	void GetInfoForComboList(string str, int index)
	{
		StaticVariables.ComboInfo temp;
		// If the key is missing, TryGetValue leaves the default value, which is still added so
		// list indexes stay aligned with playerUnlockedCombos.
		StaticVariables.comboDictionary.TryGetValue(str, out temp);
		listComboInfo.Add (temp);
	}
	
	void GetInfoForWindow(string str)
	{
		StaticVariables.comboDictionary.TryGetValue(str, out windowComboInfo);
	}
}
