/*
 * On click, plays the button sound, freezes thrown limbs through the shared static flag, restricts
 * every board block, stops scaled time and raises the pause-window flag.
 */
using UnityEngine;

public class PauseButtonScript : MonoBehaviour {
	
	private SoundManager soundGuy;
	
	// Use this for initialization
	void Start () 
	{
		soundGuy = GameObject.FindGameObjectWithTag("SoundManager").GetComponent<SoundManager>();
	}
	
	void OnMouseUp()
	{
		soundGuy.PlayButtonClickFX();

        LimbThrowingPieceBehavior.freeze = true;
        GameObject.FindGameObjectWithTag("GameController").GetComponent<BoardBehavior>().RestrictAllBlocks();

		Time.timeScale = 0f;
		GamePlayScript.showPauseWindow = true;
	}
}
