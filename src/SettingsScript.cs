/*
 * Settings screen for sound: two mute toggles that act directly on the SoundManager's audio
 * sources, two volume sliders bound to SoundManager's static volumes, and a back button that saves
 * through StaticVariables before returning to the start screen. Update refreshes the slider values
 * from the static volumes each frame. OnGUI then draws the sliders with those values and writes
 * any change back.
 */
using UnityEngine;

public class SettingsScript : MonoBehaviour 
{
	public GUISkin menuSkin;
	public Texture2D backgroundTexture;
	
	private SoundManager soundGuy;
	private GUIStyle myStyle;
	private float FXSoundSlider;
	private float BGMSoundSlider;
	
	private int aspectRatioCompX;
	private int aspectRatioCompY;
	private Vector2 buttonPos;
	private Vector2 buttonWH;

	void Start () 
	{
		soundGuy = GameObject.FindGameObjectWithTag ("SoundManager").GetComponent<SoundManager> ();
		//Set-up Positions
		buttonPos.x = Screen.width / 15;
		buttonPos.y = 8 * Screen.height / 10 ;
		
		buttonWH.x = Screen.width / 5;
		buttonWH.y = Screen.height / 6;
		
		//Compensate for the background's size compared to the screen resolution
		aspectRatioCompX = Mathf.Abs((backgroundTexture.width / 2 - Screen.width / 2) / 2);
		aspectRatioCompY = Mathf.Abs((backgroundTexture.height / 2 - Screen.height / 2) / 2);
	}

	void Update ()
	{
		if (!soundGuy.BGMAudioSource.isPlaying || soundGuy.BGMAudioSource.clip != soundGuy.menuBGM)
		{
			soundGuy.PlayMenuBGM ();
		}
		// Copying the static volumes here means a change made elsewhere is shown on the sliders in
		// the next OnGUI call.
		FXSoundSlider = SoundManager.volumeFX;
		BGMSoundSlider = SoundManager.volumeBGM;
	}
	
	void OnGUI () 
	{
		GUI.skin = menuSkin;
		GUI.DrawTexture (new Rect (0 - aspectRatioCompX, 0 - aspectRatioCompY, Screen.width + 2 * aspectRatioCompX, Screen.height + 2 * aspectRatioCompY), backgroundTexture);

		// The icon style follows the current mute state and is chosen before the panel box, which
		// draws in the skin's default box style.
		if (!soundGuy.FXAudioSource.mute)
		{
			myStyle = GUI.skin.GetStyle ("soundButton");
		}
		else
		{
			myStyle = GUI.skin.GetStyle ("soundButtonMute");
		}
		GUI.Box (new Rect ( Screen.width / 8, Screen.height / 12, 6 * Screen.width / 8, 8 * Screen.height / 12 )," ");

		if (GUI.Button (new Rect (Screen.width / 6, 4 * Screen.height / 15, Screen.width / 12, Screen.width / 12), " ", myStyle))
		{
			if (!soundGuy.FXAudioSource.mute)
			{
				soundGuy.FXAudioSource.mute = true;
			}
			else
			{
				soundGuy.FXAudioSource.mute = false;
			}
			// The click sound plays after the toggle, so it is silent when muting and audible when
			// unmuting.
			soundGuy.PlayButtonClickFX();
		}
		FXSoundSlider = GUI.HorizontalSlider (new Rect (Screen.width / 4, 32 * Screen.height / 100, 55 * Screen.width / 100, Screen.height / 25), FXSoundSlider, 0.0f, 1.0f);
		SoundManager.volumeFX = FXSoundSlider;

		if (!soundGuy.BGMAudioSource.mute)
		{
			myStyle = GUI.skin.GetStyle ("musicButton");
		}
		else
		{
			myStyle = GUI.skin.GetStyle ("musicButtonMute");
		}

		if (GUI.Button (new Rect (Screen.width / 6, 7 * Screen.height / 15, Screen.width / 12, Screen.width / 12), " ", myStyle))
		{
			if (!soundGuy.BGMAudioSource.mute)
			{
				soundGuy.BGMAudioSource.mute = true;
			}
			else
			{
				soundGuy.BGMAudioSource.mute = false;
			}
			soundGuy.PlayButtonClickFX ();
		}
		// Music volume is capped at 0.4, while effects go up to 1.0.
		BGMSoundSlider = GUI.HorizontalSlider (new Rect (Screen.width / 4, 52 * Screen.height / 100, 55 * Screen.width / 100, Screen.height / 25), BGMSoundSlider, 0.0f, 0.4f);
		SoundManager.volumeBGM = BGMSoundSlider;

		myStyle = GUI.skin.GetStyle ("menuButton");
		if (GUI.Button (new Rect (2 * buttonPos.x, buttonPos.y, buttonWH.x, buttonWH.y), " ", myStyle))
		{
			// Saving happens before the scene load, so the slider and mute changes are stored when
			// leaving this screen.
			StaticVariables.SaveData ();

			soundGuy.PlayButtonClickFX ();
			
			Application.LoadLevel("StartScreen");
		}
	}
}
