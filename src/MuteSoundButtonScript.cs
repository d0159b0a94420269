/*
 * On click, toggles mute on the sound manager's effects source, then plays the button click.
 */
using UnityEngine;

public class MuteSoundButtonScript : MonoBehaviour {

	private SoundManager soundGuy;

	// Use this for initialization
	void Start () 
	{
		soundGuy = GameObject.FindGameObjectWithTag("SoundManager").GetComponent<SoundManager>();
	}

	void OnMouseUp()
	{
		if(!soundGuy.FXAudioSource.mute)
		{
			soundGuy.FXAudioSource.mute = true;
		}
		else
		{
			soundGuy.FXAudioSource.mute = false;
		}
		soundGuy.PlayButtonClickFX();
	}
}
