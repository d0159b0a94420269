/*
 * Plays the game's sounds through three AudioSources that it finds by tag in Start. Effects and
 * voice lines go through the FX source, music through the BGM source and ambience through the AMB
 * source. Only one instance survives scene loads, because later copies destroy themselves in
 * Awake. Volumes live in static fields, and Update copies them onto the sources every frame. Most
 * Play methods pick a random clip from an inspector-assigned array, and enemy-specific sounds are
 * found by the current level's enemy name in a shared static dictionary.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SoundManager : MonoBehaviour 
{	
	/// <summary>
	/// Start replaces these three with the AudioSources on the objects tagged FXPlayer, BGMPlayer
	/// and AMBPlayer, so any inspector value here is overwritten.
	/// </summary>
	public AudioSource FXAudioSource;
	public AudioSource BGMAudioSource;
	public AudioSource AMBAudioSource;
	
	public AudioClip buttonClickFX;
	public AudioClip menuPopupFX;
	public AudioClip scrollFX;
	public AudioClip matchFX;
	/// <summary>
	/// PlayComboFX indexes this array directly, so callers must pass an index below its length.
	/// </summary>
	public AudioClip[] comboFX;
	public AudioClip levelClearFX;
	public AudioClip[] blockFallFX;
	public AudioClip blockClearFX;
	public AudioClip[] blockSwapFX;
	
	public AudioClip enemyAttackFX;
	public AudioClip[] enemyMoanFX;
	public AudioClip[] enemyDamageFX;
	public AudioClip[] enemyDestroyFX;
	public AudioClip[] playerDamageFX;
	
	public AudioClip[] amazingVO;
	public AudioClip[] interestingVO;
	public AudioClip[] anotherFreindVO;
	public AudioClip[] howDidYouVO;
	public AudioClip[] helloVO;
	public AudioClip[] uhHuhVO;
	public AudioClip[] whimperVO;
	public AudioClip[] ohNoVO;
	public AudioClip[] yeahVO;
	public AudioClip[] toastyVO;
	
	/// <summary>
	/// Loaded from Resources in Start rather than assigned in the inspector, so these two stay
	/// unset until Start has run.
	/// </summary>
	internal AudioClip enemyAboutToAttackFX;
	internal List<AudioClip> enemyLockOnFX;
	
	public AudioClip menuBGM;
	public AudioClip battleBGM;
	public AudioClip levelSelBGM;
	
	public AudioClip battleAMB;
	
	// variables for the ememy sfx
	public string[] enemyStrings = {"alphaPig", "zombie", "spiderman", "boss", "mermaid", "spiderBat"};
	
	/// <summary>
	/// Serializable so that Unity shows and saves the nested clip arrays of each enemy set in the
	/// inspector.
	/// </summary>
	[System.Serializable]
	public class EnemySounds
	{
		public AudioClip[] attackSFX;
		public AudioClip[] getHitSFX;
		public AudioClip[] idleSFX;
	}
	public EnemySounds pigSounds = new EnemySounds();
	public EnemySounds zombieSounds = new EnemySounds();
	public EnemySounds spidermanSounds = new EnemySounds();
	public EnemySounds bossSounds = new EnemySounds();
	public EnemySounds mermaidSounds = new EnemySounds();
	public EnemySounds spiderBatSounds = new EnemySounds();
	
	// dictionary
	public static Dictionary<string, EnemySounds> allEnemySFX;
	
	// volume levels
	public static float volumeFX = 0.875f;
	/// <summary>
	/// StaticVariables.LoadData can overwrite both defaults from PlayerPrefs, and SaveData writes
	/// them back; volumeBGM also sets the ambience volume in Update.
	/// </summary>
	public static float volumeBGM = 0.35f;
	
	// reference variables
	private static SoundManager soundManagerExists;
	
	/// <summary>
	/// The first instance claims the static reference and is kept across scene loads. Any later
	/// instance, such as the copy in a scene loaded again, destroys its own GameObject.
	/// </summary>
	void Awake()
	{
		if(soundManagerExists)
		{
			Destroy(this.gameObject);
		}
		else
		{
			soundManagerExists = this;
			DontDestroyOnLoad (gameObject);
		}
	}
	
	// Use this for initialization
	void Start () 
	{
		// FindGameObjectWithTag returns null when no object has the tag, so all three tagged
		// players must exist in the scene where this first starts.
		FXAudioSource = GameObject.FindGameObjectWithTag("FXPlayer").GetComponent<AudioSource>();
		BGMAudioSource = GameObject.FindGameObjectWithTag("BGMPlayer").GetComponent<AudioSource>();
		AMBAudioSource = GameObject.FindGameObjectWithTag("AMBPlayer").GetComponent<AudioSource>();
		
		if(allEnemySFX == null)
		{
			allEnemySFX = new Dictionary<string, EnemySounds>();
			InitEnemyDictionaries();
		}
		
		// Resources.Load returns null for a missing path, and the cast then leaves the field null.
		enemyAboutToAttackFX = (AudioClip)Resources.Load("Audio Assets/Game SFX/alarm_enemyabouttoattack1");
		
		enemyLockOnFX = new List<AudioClip>();
		enemyLockOnFX.Add((AudioClip)Resources.Load("Audio Assets/Game SFX/sfx_lockon1"));
		enemyLockOnFX.Add((AudioClip)Resources.Load("Audio Assets/Game SFX/sfx_lockon1(2)"));
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Setting the volumes every frame means a change to the static volume fields is heard on
		// the next frame without any other call.
		FXAudioSource.volume = volumeFX;
		BGMAudioSource.volume = volumeBGM;
		AMBAudioSource.volume = volumeBGM;
	}
	
	public void PlayButtonClickFX()
	{
		FXAudioSource.PlayOneShot(buttonClickFX);
	}
	
	public void PlayMenuPopupFX()
	{
		FXAudioSource.PlayOneShot(menuPopupFX);
	}
	
	public void PlayScrollFX()
	{
		FXAudioSource.PlayOneShot (scrollFX);
	}
	
	public void PlayEnemyAboutToAttackFX()
	{
		FXAudioSource.PlayOneShot(enemyAboutToAttackFX);
	}
	
	public void PlayEnemyLockOnFX()
	{
		// The int overload of Random.Range excludes its upper bound, so with the two clips added
		// in Start the index is 0 or 1.
		int index = UnityEngine.Random.Range(0, enemyLockOnFX.Count);
		FXAudioSource.PlayOneShot (enemyLockOnFX[index]);
	}
	
	public void PlayMatchFX()
	{
		FXAudioSource.PlayOneShot(matchFX);
	}
	
	public void PlayComboFX(int index)
	{
		FXAudioSource.PlayOneShot(comboFX[index]);
	}

    public void PlayLevelClearFX()
    {
        FXAudioSource.PlayOneShot(levelClearFX);
    }

	
	public void SetupBlockFallFX()
	{
		// The coroutine runs on this persistent object, so it keeps running across scene loads
		// until it finishes or is stopped on this component.
		StartCoroutine(TopLevelBlock.BlockFallingSound());
	}

	
	public void PlayBlockFallFX()
	{
		// With an empty array, Range(0, 0) returns 0 and the indexing throws, so each unguarded
		// random pick in this class needs at least one clip assigned.
		int index = UnityEngine.Random.Range (0, blockFallFX.Length);
		FXAudioSource.PlayOneShot(blockFallFX[index]);
	}

	
	public void PlayBlockClearFX()
	{
		FXAudioSource.PlayOneShot(blockClearFX);
	}
	
	public void PlayBlockSwapFX()
	{
		int index = UnityEngine.Random.Range (0, blockSwapFX.Length);
		FXAudioSource.PlayOneShot(blockSwapFX[index]);
	}
	
	/// <summary>
	/// The six names and six sound sets must line up by position. A second call would throw on the
	/// first repeated key, and the null check in Start prevents that.
	/// </summary>
	private void InitEnemyDictionaries()
	{
		// add the sound sets to the dictionary
		allEnemySFX.Add (enemyStrings[0], pigSounds);
		allEnemySFX.Add (enemyStrings[1], zombieSounds);
		allEnemySFX.Add (enemyStrings[2], spidermanSounds);
		allEnemySFX.Add (enemyStrings[3], bossSounds);
		allEnemySFX.Add (enemyStrings[4], mermaidSounds);
		allEnemySFX.Add (enemyStrings[5], spiderBatSounds);
	}
	
	public void PlayEnemyBuzzAttackFX()
	{
		FXAudioSource.PlayOneShot (enemyAttackFX);
	}
	
	public void  PlayEnemyMoanFX()
	{
		int index = UnityEngine.Random.Range (0, enemyMoanFX.Length);
		FXAudioSource.PlayOneShot(enemyMoanFX[index]);
	}
	
	public void PlayEnemyDamageFX()
	{
		int index = UnityEngine.Random.Range (0, enemyDamageFX.Length);
		FXAudioSource.PlayOneShot(enemyDamageFX[index]);
	}
	
	public void PlayEnemyDestroyFX()
	{
		int index = UnityEngine.Random.Range (0, enemyDestroyFX.Length);
		FXAudioSource.PlayOneShot(enemyDestroyFX[index]);
	}
	
	public void PlayPlayerDamageFX()
	{
		int index = UnityEngine.Random.Range (0, playerDamageFX.Length);
		FXAudioSource.PlayOneShot(playerDamageFX[index]);
	}

    public void PlayEnemyAttackFX()
    {
        // Each call looks up the object tagged GameController and reads its AbstractLevel's
        // enemyString, so the chosen set always follows the current level's enemy.
        string enemyString = GameObject.FindGameObjectWithTag("GameController").GetComponent<AbstractLevel>().enemyString;
        EnemySounds sounds;
        
        // An unknown enemy name or an empty attack array plays nothing instead of throwing.
        if(allEnemySFX.TryGetValue(enemyString, out sounds) && sounds.attackSFX.Length > 0)
        {
            int index = UnityEngine.Random.Range (0, sounds.attackSFX.Length);
            FXAudioSource.PlayOneShot(sounds.attackSFX[index]);
        }
    }

    public void PlayEnemyGetHitFX()
    {
        string enemyString = GameObject.FindGameObjectWithTag("GameController").GetComponent<AbstractLevel>().enemyString;
        EnemySounds sounds;

        if (allEnemySFX.TryGetValue(enemyString, out sounds) && sounds.getHitSFX.Length > 0)
        {
            int index = UnityEngine.Random.Range(0, sounds.getHitSFX.Length);
            FXAudioSource.PlayOneShot(sounds.getHitSFX[index]);
        }
    }

    public void PlayEnemyIdleFX()
    {
        string enemyString = GameObject.FindGameObjectWithTag("GameController").GetComponent<AbstractLevel>().enemyString;
        EnemySounds sounds;

        if (allEnemySFX.TryGetValue(enemyString, out sounds))
        {
            if(sounds.idleSFX.Length > 0)
            {
                int index = UnityEngine.Random.Range(0, sounds.idleSFX.Length);
                // Idle clips play at 0.65 of the source volume, quieter than the other enemy
                // sounds.
                FXAudioSource.PlayOneShot(sounds.idleSFX[index], 0.65f);
            }
        }
    }

    public void PlayAmazingVO()
	{
		int index = UnityEngine.Random.Range (0, amazingVO.Length);
		FXAudioSource.PlayOneShot(amazingVO[index]);
	}
	
	public void PlayInterestingVO()
	{
		int index = UnityEngine.Random.Range (0, interestingVO.Length);
		FXAudioSource.PlayOneShot(interestingVO[index]);
	}
	
	public void PlayAnotherFreindVO()
	{
		int index = UnityEngine.Random.Range (0, anotherFreindVO.Length);
		FXAudioSource.PlayOneShot(anotherFreindVO[index]);
	}
	
	public void PlayHowDidYouVO()
	{
		int index = UnityEngine.Random.Range (0, howDidYouVO.Length);
		FXAudioSource.PlayOneShot(howDidYouVO[index]);
	}
	
	public void PlayHelloVO()
	{
		// Unlike the effect pickers above, this catches the empty-array case: indexing element 0
		// throws IndexOutOfRangeException, which is logged, and nothing plays.
		try
		{
			int index = UnityEngine.Random.Range (0, helloVO.Length);
			FXAudioSource.PlayOneShot(helloVO[index]);
		}
		catch(IndexOutOfRangeException)
		{
			UnityEngine.Debug.Log("No LAK Hello voices in Sound Manager");
		}
	}
	
	public void PlayUhHuhVO()
	{
		try
		{
			int index = UnityEngine.Random.Range (0, uhHuhVO.Length);
			FXAudioSource.PlayOneShot(uhHuhVO[index]);
		}
		catch(IndexOutOfRangeException)
		{
			UnityEngine.Debug.Log("No LAK UhHuh voices in Sound Manager");
		}
	}
	
	public void PlayWhimperVO()
	{
		try
		{
			int index = UnityEngine.Random.Range (0, whimperVO.Length);
			FXAudioSource.PlayOneShot(whimperVO[index]);
		}
		catch(IndexOutOfRangeException)
		{
			UnityEngine.Debug.Log("No LAK whimper voices in Sound Manager");
		}
	}
	
	public void PlayOhNoVO()
	{
		try
		{
			int index = UnityEngine.Random.Range (0, ohNoVO.Length);
			FXAudioSource.PlayOneShot(ohNoVO[index]);
		}
		catch(IndexOutOfRangeException)
		{
			UnityEngine.Debug.Log("No LAK OhNo voices in Sound Manager");
		}
	}
	
	public void PlayYeahVO()
	{
		try
		{
			int index = UnityEngine.Random.Range (0, yeahVO.Length);
			FXAudioSource.PlayOneShot(yeahVO[index]);
		}
		catch(IndexOutOfRangeException)
		{
			UnityEngine.Debug.Log("No LAK Yeah voices in Sound Manager");
		}
	}
	
	public void PlayToastyVO()
	{
		try
		{
			// Always plays the first clip, so any further clips in the array are never chosen.
			FXAudioSource.PlayOneShot(toastyVO[0]);
		}
		catch(IndexOutOfRangeException)
		{
			UnityEngine.Debug.Log("No LAK Toasty voices in Sound Manager");
		}
	}
	
	public void PlayMenuBGM()
	{
		// Assigning the clip and calling Play restarts the track from its start, even when the
		// same clip was already playing.
		BGMAudioSource.clip = menuBGM;
		BGMAudioSource.Play();
	}
	
	public void PlayLevelSelBGM()
	{
		BGMAudioSource.clip = levelSelBGM;
		BGMAudioSource.Play();
	}

	public void PlayBattleBGM()
	{
		BGMAudioSource.clip = battleBGM;
		BGMAudioSource.Play();
	}

    public void PlayBattleAMB()
    {
        // Like the BGM methods, this restarts the ambience from its start on every call.
        AMBAudioSource.clip = battleAMB;
        AMBAudioSource.Play();
    }
}
