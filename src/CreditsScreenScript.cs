using UnityEngine;
using System.Collections;
using LitJson;
using UnityEngine.UI;

/// <summary>
/// Builds the credits page: fills the scrolling panel from three text files, scrolls it upward, and
/// cycles reward photos once level index 9 is unlocked.
/// </summary>
public class CreditsScreenScript : MonoBehaviour {

	public GUISkin menuSkin;						// The skin for the back button
	public Texture2D backgroundTexture;				// The default background texture for the credits page
	public Texture2D[] wonBackgroundTextures; 		// (Optionally) cycled background textures when you complete Zombie Disrepair
	public GUITexture creditsTexture;
	public GUITexture background;					// The plane that has all the background textures on it

	public TextAsset creditsTextFile;				// These files contain the text for the big moving credits asset
	public TextAsset QA_TextFile;
	public TextAsset specialThanksTextFile;

	public RectTransform scrollingCreditsPanelRectTransform;	// The panel that is to be scrolled from the bottom of the screen

	public GameObject individualCreditPrefab;		// The prefab game object that is to be instantiated multiple times
	public GameObject individualCreditsPanel;		// The panel that individualCreditPrefabs are to be instantiated on to

	public Text[] QA_Texts;							// The panel's that have the contributors listed for the QA Test Group
	public Text specialThanksText;					// The panel that has the Special Thanks section listed on it

	private SoundManager soundGuy;
	private GUIStyle myStyle;
	private int aspectRatioCompX;
	private int aspectRatioCompY;
	private Vector2 buttonPos;
	private Vector2 buttonWH;
	private string creditFormat;

	private float creditsScrollingSpeed = 0.00035f; // The speed at which the credits should scroll
	private bool doubleScrollingSpeed = false;	// The flag to say that whether we are double speed scrolling or not

	// Use this for initialization
	void Start() {
		string[] regularCreditsNames = creditsTextFile.text.Split(new[] { '\n' }, System.StringSplitOptions.RemoveEmptyEntries);

		foreach(string aCreditEntry in regularCreditsNames){
			// A line without a tab is a name with no positions.
			string[] oneCreditEntry = aCreditEntry.Split('\t'); // [0] = Name [1] = Positions

			GameObject tmpObj = (GameObject)Instantiate(individualCreditPrefab);
			tmpObj.transform.Find("Name").gameObject.GetComponent<Text>().text = oneCreditEntry[0];
			tmpObj.transform.Find("Positions").gameObject.GetComponent<Text>().text = oneCreditEntry.Length > 1 ? oneCreditEntry[1] : "";
			tmpObj.transform.SetParent(individualCreditsPanel.transform, false);
		}

		string[] QA_Names = QA_TextFile.text.Split ('\n');
		// Names alternate between two columns, so QA_Texts needs at least two entries; even
		// indices go left, odd go right.
		for (int i = 0; i < QA_Names.Length; i += 1) {

			// Even?
			if(i % 2 == 0){
				QA_Texts [0].text += QA_Names[i] + "\n";
			}
			else{
				QA_Texts [1].text += QA_Names[i] + "\n";
			}
		}

		specialThanksText.text = specialThanksTextFile.text;

		// Grab the Sound Manager for playing sound effects (not much there though)
		soundGuy = GameObject.FindGameObjectWithTag("SoundManager").GetComponent<SoundManager>();

		
//		// Set up the buttons positions and widths & heights
		buttonPos.x = (Screen.width *2)/100;
		// Integer division on screen size, so positions truncate; at 1920x1080 the button sits at
		// (38, 918).
		buttonPos.y =  (Screen.height *85)/100;
		
		
		buttonWH.x = Screen.width /6;
		buttonWH.y =  Screen.height /8;

		
		
		
		
		
//		// Figure out the aspect ratio stuff so that the background image fits the screen well
		aspectRatioCompX = Mathf.Abs ((backgroundTexture.width / 2 - Screen.width / 2) / 2);
		// Abs makes this the same whether the texture is larger or smaller than the screen; a
		// 2048-wide texture on a 1920 screen gives (1024-960)/2 = 32.
		aspectRatioCompY = Mathf.Abs ((backgroundTexture.height / 2 - Screen.height / 2) / 2);
		background.pixelInset = new Rect (0 - aspectRatioCompX, 0 - aspectRatioCompY, 2 * aspectRatioCompX,
		                                   2 * aspectRatioCompY);
		
		StartCoroutine(RegularCredits());
		
		// When the player has beat all the levels in the game currently (10 levels at this point)
		// Play some scrolling credits over the winner photos, faded in from the default texture
		background.texture = backgroundTexture;
		if (StaticVariables.levelsUnlocked [9]) {
			StartCoroutine(EndGameCredits());
		}
	}
	
	// Update is called once per frame
	void Update() {
		// Ensure a background track playing
		if (!soundGuy.BGMAudioSource.isPlaying
		    || soundGuy.BGMAudioSource.clip != soundGuy.menuBGM) {
			soundGuy.PlayMenuBGM();
		}

		// Check for user input and up the scrolling speed if need be
		if (Input.anyKeyDown && !doubleScrollingSpeed) {
			// The flag makes the speed double once per press and halve once on release, so it
			// never compounds across repeated key presses.
			creditsScrollingSpeed *= 2;
			doubleScrollingSpeed = true;
		} 
		else if (!Input.anyKey && doubleScrollingSpeed) {
			creditsScrollingSpeed /= 2;
			doubleScrollingSpeed = false;
		}
	}
	
	void OnGUI() {
		GUI.skin = menuSkin;
		myStyle = GUI.skin.GetStyle("backButton");
		if (GUI.Button (new Rect (buttonPos.x, buttonPos.y, buttonWH.x, buttonWH.y), " ", myStyle)) {
			soundGuy.PlayButtonClickFX();
			Application.LoadLevel("StartScreen");
		}

		
	}
	
	
	
	
	
	/// <summary>
	/// Scrolls the panel upward from 0 to its own height plus the screen height, so the last line
	/// leaves the top.
	/// </summary>
	public IEnumerator RegularCredits()
	{
		// Wait a frame to make sure everything is all set up
		yield return null;

		// Read after the first yielded frame so the layout has computed the instantiated entries'
		// height.
		float preferredHeight = LayoutUtility.GetPreferredHeight(scrollingCreditsPanelRectTransform);

		float startPos = 0;
		float endPos = preferredHeight + Screen.currentResolution.height;
		// Pause for a bit at the beginning
		yield return new WaitForSeconds (1.75f);
		
		float t = 0;
		// t grows by creditsScrollingSpeed per fixed step; at 0.00035 that is about 2858 steps,
		// half that while a key is held.
		while(t <= 1)
		{
			// Use Lerp to interpolate between the start position and the end position by the t value
			float pos = Mathf.Lerp(startPos,endPos,t);



			// Increment t
			t += creditsScrollingSpeed;

			// Set the scrolling credits panel's position to pos
			scrollingCreditsPanelRectTransform.anchoredPosition = new Vector2(scrollingCreditsPanelRectTransform.anchoredPosition.x, pos);
			yield return new WaitForFixedUpdate();
		}
	}
	
	
	
	
	public IEnumerator EndGameCredits()
	{
		int i = 0;
		// Plays once through the textures; with an empty array the default background stays.
		while(i <= wonBackgroundTextures.Length - 1)
		{
			// Ymm.. FADE OUT THEN FADE IN THE NEW BACKGROUND TEXTURE
			float t = 1;
			// 0.0055 per fixed step makes each fade about 182 steps; t ends just below 0, so the
			// fade-in starts near transparent.
			while(t >= 0)
			{
				float alpha = Mathf.Lerp(0,1,t);
				
				
				
				// Decrement t
				t -= 0.0055f;
				
				// Set the background's alpha
				background.color = new Color(background.color.r, background.color.g, background.color.b, alpha);
				yield return new WaitForFixedUpdate();
			}
			
			// Change the background texture and fade back in
			background.texture = wonBackgroundTextures[i];
			while(t <= 1)
			{
				float alpha = Mathf.Lerp(0,1,t);
				
				
				
				// Increment t
				t += 0.0055f;
				
				// Set the background's alpha
				background.color = new Color(background.color.r, background.color.g, background.color.b, alpha);
				yield return new WaitForFixedUpdate();
			}
			
			// Pause for a bit on each one
			yield return new WaitForSeconds (3.5f);
			
			++i;
		}
	}
}
