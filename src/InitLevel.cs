/*
 * Chooses which level component to attach to the object tagged "GameController", based on
 * StaticVariables.currentLevel. The added component then configures the scene. For the custom
 * level at placement 9, it also looks up the SoundManager and schedules PlayLakSound after half a
 * second. A level value that no case lists adds nothing.
 */
using UnityEngine;

public class InitLevel : MonoBehaviour {

	/// <summary>
	/// Static, so it is shared by every instance. It is assigned only in the Custom branch, just
	/// before PlayLakSound is scheduled.
	/// </summary>
	protected static SoundManager _soundManager;
	
	void Awake () {

		switch (StaticVariables.currentLevel)
		{
		case LevelSelectionScript.Levels.Tutorial:
			// Adding a component to an active object runs its Awake at once, so the level is set
			// up during this Awake.
			GameObject.FindGameObjectWithTag("GameController").AddComponent<Tutorial>();
			break;
		case LevelSelectionScript.Levels.Lvl1:
			GameObject.FindGameObjectWithTag("GameController").AddComponent<Level1>();           
			break;
		case LevelSelectionScript.Levels.Lvl2:
			GameObject.FindGameObjectWithTag("GameController").AddComponent<Level2>();
			break;
		case LevelSelectionScript.Levels.Lvl3:
			GameObject.FindGameObjectWithTag("GameController").AddComponent<Level3>();
			break;
		case LevelSelectionScript.Levels.Lvl4:
			GameObject.FindGameObjectWithTag("GameController").AddComponent<Level4>();
			break;
		case LevelSelectionScript.Levels.Lvl5:
			GameObject.FindGameObjectWithTag("GameController").AddComponent<Level5>();
			break;
		case LevelSelectionScript.Levels.Lvl6:
			GameObject.FindGameObjectWithTag("GameController").AddComponent<Level6>();
			break;
		case LevelSelectionScript.Levels.Lvl7:
			GameObject.FindGameObjectWithTag("GameController").AddComponent<Level7>();
			break;
		case LevelSelectionScript.Levels.Lvl8:
			GameObject.FindGameObjectWithTag("GameController").AddComponent<Level8>();
			break;
		case LevelSelectionScript.Levels.Boss:
			GameObject.FindGameObjectWithTag("GameController").AddComponent<Boss>();
			break;
		case LevelSelectionScript.Levels.Custom:
			GameObject.FindGameObjectWithTag("GameController").AddComponent<CustomLevel>();
			// This reads currentCustomLevel, so a null value throws here before the check below.
			Debug.Log("current custom level: " + StaticVariables.currentCustomLevel.placementWithinSection);

			// Play Lak's "whimper" sound effect if the player has selected the
			// Lak level, which is the ninth custom level within its section
			if (StaticVariables.currentCustomLevel.placementWithinSection == 9) {
				// The sound manager is fetched before the Invoke so that the delayed call has it.
				_soundManager = GameObject.FindGameObjectWithTag("SoundManager").GetComponent<SoundManager>();
				// play Lak's "whimper" sound effect
				Invoke("PlayLakSound", 0.5f);
			}
			break;
		}
	}

	/// <summary>
	/// Called only by name through Invoke, so renaming it breaks the call without a compile error.
	/// </summary>
	void PlayLakSound() {
		_soundManager.PlayWhimperVO();
	}
}
