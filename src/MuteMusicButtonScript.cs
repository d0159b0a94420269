/*
 * Clicking this object flips the mute state of the sound manager's background music, then plays
 * the click sound.
 */
using UnityEngine;

public class MuteMusicButtonScript : MonoBehaviour
{
	SoundManager soundGuy;
	// Start is called before the first frame update
	void Start()
	{
		// Looked up once at start, so an object tagged SoundManager must already exist in the
		// scene.
		soundGuy = GameObject.FindGameObjectWithTag("SoundManager").GetComponent<SoundManager>();
	}

	private void OnMouseUp()
	{
		if(!soundGuy.BGMAudioSource.mute)
		{
			soundGuy.BGMAudioSource.mute = true;
		} else
		{
			soundGuy.BGMAudioSource.mute = false;
		}
		soundGuy.PlayButtonClickFX();
	}
}
