using UnityEngine;
using LitJson;

/// <summary>
/// A placeholder level that shows a notice and a button back to level selection.
/// </summary>
public class DummyLevelScript : MonoBehaviour {
	
	public GUISkin menuSkin;						// The skin for the back to level selection button
	public Texture2D backgroundTexture;				// The background texture
	
	private SoundManager soundGuy;
	
	private int aspectRatioCompX;
	private int aspectRatioCompY;
	
	private Vector2 buttonPos;
	private Vector2 buttonWH;
	
	// Use this for initialization
	void Start() {
		// Grab the Sound Manager for playing sound effects (not much there though)
		soundGuy = GameObject.FindGameObjectWithTag("SoundManager").GetComponent<SoundManager>();
		
		// Set the GUI positions and its width & height
		buttonPos.x = Screen.width / 15;
		buttonPos.y = (8 * Screen.height) / 10;
		buttonWH.x = Screen.width / 5;
		buttonWH.y = Screen.height / 6;
		
		
		
		
		// Figure out the aspect ratio stuff so that the background image fits the screen well
		if (backgroundTexture.width > Screen.width) {
			// Both cases give a positive offset; the else branch flips the subtraction so a
			// texture smaller than the screen is handled too.
			aspectRatioCompX = (backgroundTexture.width / 2 - Screen.width / 2) / 2;
			aspectRatioCompY = (backgroundTexture.height / 2 - Screen.height / 2) / 2;
		} else {
			aspectRatioCompX = (Screen.width / 2 - backgroundTexture.width / 2) / 2;
			aspectRatioCompY = (Screen.height / 2 - backgroundTexture.height / 2) / 2;
		}
	}
	
	// Update is called once per frame
	void Update() {
		// Ensure a background track playing
		if (!soundGuy.BGMAudioSource.isPlaying) {
			// Also restarts the track when another clip is loaded, so entering from a menu
			// switches to battle music.
			soundGuy.PlayBattleBGM();
		}
		if (soundGuy.BGMAudioSource.clip != soundGuy.battleBGM) {
			soundGuy.PlayBattleBGM();
		}
	}
	
	void OnGUI() {
		GUI.skin = menuSkin;

		
		// Draw the background texture
		GUI.DrawTexture(new Rect(0 - aspectRatioCompX, 0 - aspectRatioCompY, Screen.width + aspectRatioCompX, Screen.height + aspectRatioCompY), backgroundTexture);

		GUI.Box(new Rect(Screen.width/4, Screen.height/10, Screen.width/2, 4*Screen.height/10),
		                 "This is a Dummy Level\nPlease go back to Level Select");

		
		
		GUIStyle myStyle;
			
		// Draw the back to level selection button
		myStyle = GUI.skin.GetStyle("levelButton");
		// The x position is doubled, so the button sits at 2/15 of the screen width.
		if (GUI.Button(new Rect(2 * buttonPos.x, buttonPos.y, buttonWH.x, buttonWH.y), " ", myStyle)) {
			soundGuy.PlayButtonClickFX();
			Application.LoadLevel("LevelSelectionScreen");
		}
		
		
		
		
	}

}
