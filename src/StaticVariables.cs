/*
 * Holds game-wide state in static fields that outlive scenes, together with the enums and combo
 * definitions that the rest of the game shares. One instance is kept alive with DontDestroyOnLoad,
 * and on its first Awake it fills the combo dictionary and marks every combo as unlocked.
 * LoadNewLevel resets static gameplay flags, queues and running coroutines before it switches
 * scenes. LoadData reads level, limb, custom-level and volume progress from PlayerPrefs and a
 * binary file, then calls SaveData so that the merged result is written straight back.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System;

using System.Runtime.Serialization.Formatters.Binary;

public class StaticVariables : MonoBehaviour 
{

	public static bool isMouse = true;
	public static LevelSelectionScript.Levels currentLevel = LevelSelectionScript.Levels.Tutorial;
	/// <summary>
	/// Ten main levels, with only the first unlocked at start; LoadData always forces index 0 back
	/// to true, whatever was saved.
	/// </summary>
	public static bool[] levelsUnlocked = new bool[] { true, false, false, false, false, false, false, false, false, false };
	/// <summary>
	/// All false until LoadData copies in the PlayerPrefs values limb0 to limb9.
	/// </summary>
	public static bool[] limbsCollected = new bool[10];
	
	public static CustomLevelData currentCustomLevel;
	/// <summary>
	/// Null until LoadData builds it, and SaveData loops over it, so SaveData must not run before
	/// the first LoadData.
	/// </summary>
	public static List<CustomLevelData> customLevels;
	
	internal static bool loadingScreenUp = true;
	
	//Facebook Variables
	private static bool isFacebookActive = false;

    /// <summary>
    /// The trailing NUMBER_ member equals the count of real values (6 here). EnemyDifficulty and
    /// ProgressionCurve follow the same pattern, giving 3 and 6.
    /// </summary>
    public enum BossCurve
    {
        JustBeatBoss, WorkingTowardsMiniBoss, MiniBoss, JustBeadMiniBoss, WorkingTowardsBoss, Boss, NUMBER_BOSS_CURVES
    }

    public enum LimbType
    {
        /// <summary>
        /// None is 0, so a default LimbType value is None.
        /// </summary>
        None = 0, Arm = 1, Leg = 2, Torso = 3, Head = 4
    }

    public enum EnemyAttack
    {
        Low, Medium, High
    }

    public enum EnemyDifficulty
    {
        Easy, Medium, Hard, NUMBER_ENEMY_DIFFICULTY
    }

    public enum ProgressionCurve
    {
        EarlyGame, EarlyMidGame, MidGame, LateMidGame, LateGame, EndGame, NUMBER_PROGRESSION_CURVES
    }

    public enum BlockColor
    {
        Purple, Blue, Green, Yellow, Salmon, Any, Dead
    }

    /// <summary>
    /// Being a struct, a ComboInfo read from comboDictionary is a copy, but comboLimbs is a List
    /// and stays shared by reference.
    /// </summary>
    public struct ComboInfo
    {
        public string comboKey;
        public int comboIconIndex;
        public string comboName;
        public string comboDesc;

        public float comboPointMod;
        public List<LimbType> comboLimbs;

        public ComboInfo(string _comboKey, int _comboIconIndex, string _comboName, string _comboDesc, float _comboPointMod, List<LimbType> _comboLimbs)
        {
            this.comboKey = _comboKey;
            this.comboIconIndex = _comboIconIndex;
            this.comboName = _comboName;
            this.comboDesc = _comboDesc;
            this.comboPointMod = _comboPointMod;
            this.comboLimbs = _comboLimbs;
        }

        /// <summary>
        /// Two combos are equal when their limb lists match position by position and their icon
        /// index, name, description and point modifier (within 0.001) agree. comboKey is not
        /// compared, and order matters, so {a, h, t} and {h, a, t} are different.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            ComboInfo other = (ComboInfo)obj;

            if (other.comboLimbs.Count != this.comboLimbs.Count)
            {
                return false;
            }
            for (int i = 0; i < other.comboLimbs.Count; i++)
            {
                if (other.comboLimbs[i] != this.comboLimbs[i])
                {
                    return false;
                }
            }


            return other.comboIconIndex == this.comboIconIndex &&
                other.comboName == this.comboName &&
                other.comboDesc == this.comboDesc &&
                Mathf.Abs(other.comboPointMod - this.comboPointMod) < 0.001f;
        }

        public override int GetHashCode()
        {
            // Sums the field hashes and uses the limb count in place of the list contents; the sum
            // may wrap in unchecked arithmetic.
            return (this.comboIconIndex.GetHashCode()) + (this.comboName.GetHashCode()) +
                (this.comboDesc.GetHashCode()) + (this.comboPointMod.GetHashCode()) + (this.comboLimbs.Count.GetHashCode());
        }
    }

    /// <summary>
    /// Keyed by each combo's comboKey and filled once by InitComboDictionary.
    /// </summary>
    public static Dictionary<string, StaticVariables.ComboInfo> comboDictionary = new Dictionary<string, StaticVariables.ComboInfo>();

    /// <summary>
    /// Awake starts this list with every key of comboDictionary.
    /// </summary>
    public static List<string> playerUnlockedCombos = new List<string>();
    
    /// <summary>
    /// Short aliases that keep the limb lists in InitComboDictionary compact.
    /// </summary>
    private static LimbType h = LimbType.Head;
    private static LimbType a = LimbType.Arm;
    private static LimbType t = LimbType.Torso;
    private static LimbType l = LimbType.Leg;

	private static StaticVariables staticVariablesExists;
	
	void Awake()
	{
		if(staticVariablesExists)
		{
			Destroy(this.gameObject);
		}
		else
		{
			staticVariablesExists = this;
			DontDestroyOnLoad (gameObject);
		}

        // This runs even in a duplicate instance that is about to be destroyed, but the count
        // check fills the dictionary and the unlocked list only once per run.
        if (comboDictionary.Count < 1)
        {
            InitComboDictionary();
            foreach (KeyValuePair<string, StaticVariables.ComboInfo> kvp in StaticVariables.comboDictionary)
            {
                playerUnlockedCombos.Add(kvp.Key);
            }
        }
	}
	
	void Start()
	{
        // necessary
        Resources.UnloadUnusedAssets();
	}
	
	/// <summary>
	/// Every reset happens before Application.LoadLevel loads the scene named str, because static
	/// fields keep their values across scenes and would otherwise carry the old board's state
	/// forward.
	/// </summary>
	public static void LoadNewLevel(string str)
	{
		// make sure limbs are not in motion
		LimbThrowingPieceBehavior.freeze = false;
		
		// stop gravity
		GravityEvent.isGravityOn = false;
		
		// make sure we don't stall out and mess up later levels
		GameLogicEvent.isDoingGameLogic = false;
		GameLogicEvent.isClearingMatches = false;
		// make sure queue is cleared
		GlobalQueue.ClearAllQueues();
		
		// dont let us pause this stuff
		Time.timeScale = 1;
		
		// clear out the selected block refs
		TopLevelBlock.select = null;
		TopLevelBlock.moveTo = null;
		
		// stop all active coroutines
		GameObject[] blocks = GameObject.FindGameObjectsWithTag("Block");
		// Every MonoBehaviour on each block is stopped, not just one type, so no block component
		// keeps a coroutine running.
		foreach(GameObject block in blocks)
		{
			MonoBehaviour[] mbs1 = block.GetComponents<MonoBehaviour>();
			
			foreach(MonoBehaviour mb in mbs1)
			{
				mb.StopAllCoroutines();
			}
		}
		
		// Both the enemy and game controller lookups are null-checked because a scene may contain
		// neither.
		GameObject enemy = GameObject.FindGameObjectWithTag ("Enemy");
		if(enemy!= null)
		{
			EnemyBehavior eb = enemy.GetComponent<EnemyBehavior>();
			if(eb!= null)
				eb.StopAllCoroutines();
			
		}
		
		GameObject gc = GameObject.FindGameObjectWithTag("GameController");
		if(gc != null)
		{
			MonoBehaviour[] mbs1 = GameObject.FindGameObjectWithTag("GameController").GetComponents<MonoBehaviour>();
		
			foreach(MonoBehaviour mb in mbs1)
			{
				mb.StopAllCoroutines();
			}
		}
		
		if(CheckBoardMatchEvent.clearMatchList != null)
		{
			CheckBoardMatchEvent.clearMatchList.Clear();
		}
		
		// i had to do this, i'm so sorry
		if(str.Equals ("TutorialScene"))
		{
			// Only loading the tutorial scene resets the tutorial's statics: the first-win window
			// flag, the limb bar flag, the subtitle position and every step flag in SequenceList,
			// which keeps its length.
			GamePlayScript.showFirstTutWinWindow = false;
			
			// all level stuff resets on new loads
			Tutorial.limbBarInPlay = false;
			Tutorial.subtitlePointer = 0;
			if(Tutorial.SequenceList != null)
			{
				for( int i = 0; i < Tutorial.SequenceList.Count; i++)
				{
					Tutorial.SequenceList[i] = false;
				}
			}
		}
		Application.LoadLevel(str);
	}
	
    /// <summary>
    /// Each key is repeated as the combo's first argument, and icon indices run from 0 to 21 in
    /// insertion order. Because ComboInfo.Equals compares limbs by position, any list matched
    /// against these must use exactly the order written here.
    /// </summary>
    private static void InitComboDictionary()
    {
        comboDictionary.Add("spider", new ComboInfo("spider", 0, "The Ghoulfriend", "Who'd the zombie take to the dance?", 2.5f, new List<LimbType> { l, l, l, l, t }));
        comboDictionary.Add("humanoid1", new ComboInfo("humanoid1", 1, "Body Shop", "Not just for cars!", 2.5f, new List<LimbType> { a, h, l, l, t }));
        comboDictionary.Add("humanoid2", new ComboInfo("humanoid2", 2, "Brain Cakes", "Grey matter + Cake batter!", 2.5f, new List<LimbType> { a, a, h, l, t }));
        comboDictionary.Add("legless1", new ComboInfo("legless1", 3, "Zoombie", "What do you call a fast zombie?", 1.5f, new List<LimbType> { a, h, t }));
        comboDictionary.Add("legless2", new ComboInfo("legless2", 4, "Cereal Killer", "He liked to poison breakfasts.", 2f, new List<LimbType> { a, a, h, t }));
        comboDictionary.Add("fourarmed1", new ComboInfo("fourarmed1", 5, "Killjoy", "He didn't find bone jokes humerus.", 2.5f, new List<LimbType> { a, a, a, a, t }));
        comboDictionary.Add("fourarmed2", new ComboInfo("fourarmed2", 6, "Group Hug", "Not much fun if it's just yourself.", 2.5f, new List<LimbType> { a, a, a, a, h }));
        comboDictionary.Add("abomination", new ComboInfo("abomination", 7, "Sherlock Bones", "The best deceased detective of all time.", 2.5f, new List<LimbType> { a, a, t, t, t }));
        comboDictionary.Add("twoheaded1", new ComboInfo("twoheaded1", 8, "Roadkill Stew", "Finders, keepers!", 2.5f, new List<LimbType> { a, a, h, h, t }));
        comboDictionary.Add("twoheaded2", new ComboInfo("twoheaded2", 9, "The Racer", "Getting a leg up on the competition.", 2.5f, new List<LimbType> { l, l, h, h, t }));
        comboDictionary.Add("arm3", new ComboInfo("arm3", 10, "Skin & Bones", "He didn't even lift.", 1.5f, new List<LimbType> { a, a, a }));
        comboDictionary.Add("arm4", new ComboInfo("arm4", 11, "Costs An Arm...", "Why'd the zombie's loan application get denied?", 2f, new List<LimbType> { a, a, a, a }));
        comboDictionary.Add("arm5", new ComboInfo("arm5", 12, "High Five", "Need a hand with that?", 3f, new List<LimbType> { a, a, a, a, a }));
        comboDictionary.Add("leg3", new ComboInfo("leg3", 13, "The Walker", "All legs, but still slower than old grandma.", 1.5f, new List<LimbType> { l, l, l }));
        comboDictionary.Add("leg4", new ComboInfo("leg4", 14, "...And A Leg", "The banker thought he was a deadbeat.", 2f, new List<LimbType> { l, l, l, l }));
        comboDictionary.Add("leg5", new ComboInfo("leg5", 15, "Heel", "Talk about an Achilles Heel...", 3.5f, new List<LimbType> { l, l, l, l, l }));
        comboDictionary.Add("head3", new ComboInfo("head3", 16, "Brainiac", "Now that's using your head!", 1.5f, new List<LimbType> { h, h, h }));
        comboDictionary.Add("head4", new ComboInfo("head4", 17, "Student Loans", "Always a headache.", 2f, new List<LimbType> { h, h, h, h }));
        comboDictionary.Add("head5", new ComboInfo("head5", 18, "Head", "The gift of giving.", 5f, new List<LimbType> { h, h, h, h, h }));
        comboDictionary.Add("torso3", new ComboInfo("torso3", 19, "Heart Attack", "Cutting straight to the problem.", 1.5f, new List<LimbType> { t, t, t }));
        comboDictionary.Add("torso4", new ComboInfo("torso4", 20, "Body Blocker", "A real gutsy move.", 2f, new List<LimbType> { t, t, t, t }));
        comboDictionary.Add("torso5", new ComboInfo("torso5", 21, "Spare Ribs", "120 Ribs for the price of 5!", 3.5f, new List<LimbType> { t, t, t, t, t }));
    }

    public static void SaveData()
    {
		// One entry per custom level, keyed by GetLevelIndicator() and holding its current unlock
		// flag.
		SaveData saved = new SaveData();
        for (int i = 0; i < customLevels.Count; i++)
		{
			saved.AddUpdateLevel(customLevels[i].GetLevelIndicator(), customLevels[i].isLevelUnlocked);
		}
		
		// Tells the Mono runtime to serialize by reflection; LoadData sets it again before
		// deserializing.
		Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");
		// FileMode.Create replaces any existing file, so the whole set is rewritten on each save.
		Stream stream = File.Open(Application.persistentDataPath + "/PlayerData.bin", FileMode.Create);
       	BinaryFormatter bFormatter = new BinaryFormatter();
        bFormatter.Serialize(stream, saved);
        stream.Close();
		
		// Save everything out
        for(int i = 0; i <= levelsUnlocked.Length-1; i++)
		{
			// Stored as 1 or 0; for example, levelsUnlocked[3] being true is saved as level3 = 1.
			PlayerPrefs.SetInt("level"+i, (levelsUnlocked[i] ? 1 : 0));
		}
		for(int i = 0; i <= limbsCollected.Length-1; i++)
		{
			PlayerPrefs.SetInt("limb"+i, (limbsCollected[i] ? 1 : 0));
		}
		
        // save volume levels
		PlayerPrefs.SetFloat("volumeBGM", SoundManager.volumeBGM);
		PlayerPrefs.SetFloat("volumeFX", SoundManager.volumeFX);
    }
    
    public static void LoadData()
    {
		// Load everything in
		for(int i = 0; i <= levelsUnlocked.Length-1; i++)
		{
			if(i == 0)// first level is always unlocked, unlocked
			{
				levelsUnlocked[i] = true;
			}
			else
			{
				// GetInt returns 0 for a missing key, so a level that was never saved reads as
				// locked.
				levelsUnlocked[i] = (PlayerPrefs.GetInt("level"+i) > 0 ? true : false);
			}
		}
		
		// Rebuilt from scratch on every load, which drops the earlier list.
		customLevels = new List<CustomLevelData>();

		// A new SaveData is used when no file exists.
		SaveData saved = new SaveData();
		if (File.Exists(Application.persistentDataPath + "/PlayerData.bin"))
        {
			Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER","yes");
			Stream stream = File.Open(Application.persistentDataPath + "/PlayerData.bin", FileMode.Open);
			// The finally block closes the file even when deserialization throws, and the
			// exception still reaches the caller.
			try {
				BinaryFormatter bFormatter = new BinaryFormatter();
				saved = bFormatter.Deserialize(stream) as SaveData;
			} finally {
				stream.Close();
			}
		}

		// When the asset is missing, Unity's bool check on the null result skips all custom levels
		// and leaves customLevels empty.
		LevelScriptableObject levels = Resources.Load<LevelScriptableObject>("CustomLevels/CustomLevels");
		if(levels)
		{
			List<CustomLevelData> scriptLevels = levels.GetCustomLevelList();
			for(int customLevel = 0; customLevel < scriptLevels.Count; customLevel++)
			{	
				CustomLevelData level = scriptLevels[customLevel];
				customLevels.Add(level);
				// A custom level is unlocked outright when it is flagged to be, or when the main
				// level one past its appearsBefore value is unlocked. For example, an
				// appearsBefore worth 2 checks levelsUnlocked[3], so that value plus one must stay
				// below ten.
				if(level.shouldLevelBeUnlocked || levelsUnlocked[(int)level.appearsBefore + 1])
				{
					level.isLevelUnlocked = true;
				}
				else
				{
					bool isIn;

					// Otherwise the saved flag decides, and a level missing from the file stays
					// locked.
					if(saved.customLevels.TryGetValue(level.GetLevelIndicator(), out isIn))
					{
						if(isIn)
						{
							level.isLevelUnlocked = true;
						}
						else
						{
							level.isLevelUnlocked = false;
						}
					}
					else
					{
						level.isLevelUnlocked = false;
					}
				}
			}
		}
		
		for(int i = 0; i <= limbsCollected.Length-1; i++)
		{
			limbsCollected[i] = (PlayerPrefs.GetInt("limb"+i) > 0 ? true : false);
		}
		
        // load volume levels if there are any
		if(PlayerPrefs.HasKey("volumeBGM"))
		{
        	// These keys exist only after a SaveData, so a first launch keeps SoundManager's
        	// default volumes.
        	SoundManager.volumeBGM = PlayerPrefs.GetFloat("volumeBGM");
		}
        
       	if(PlayerPrefs.HasKey("volumeFX"))
		{
        	SoundManager.volumeFX = PlayerPrefs.GetFloat("volumeFX");
		}
        // Writing back at once saves the forced unlocks of level 0 and of the custom levels, and
        // it works here because customLevels was just built.
        SaveData();
    }
}
