/*
 * Describes and loads a level built from data rather than from a hand-written class.
 * CustomLevelData holds the board settings, the enemy setup and the level's place in the selection
 * order, and it builds a "Level X-Y" label from that place. CustomLevel reads
 * StaticVariables.currentCustomLevel in Awake, so that value must be set before the scene wakes.
 * Awake loads and spawns the enemy, configures it and adds the board refill component.
 * ShowEnemyInfo later shows an example of the chosen attack, with a built-in description when no
 * flavor text is given.
 */
using UnityEngine;
using LitJson;

[System.Serializable]
public class CustomLevelData {

	/// <summary>
	/// Not public, so it can only be set through SetLevelIndicator, which the constructor calls.
	/// </summary>
	private string levelIndicator;

	// Beginning variables of the level
	public string levelName;
	public int spawnBlocksEvery;
	public bool hasPowerUpSpawns;
	// variables of the enemy
	public string enemyName;
	public string enemyFlavorText;
	public EnemyPrefab enemyPrefab;
	public EnemyAudio enemyAudio;
	public int attacksEvery;
	public float maxHealth;
	public EnemyAttackType enemyAttack;
	public StaticVariables.EnemyDifficulty enemyDifficulty;
	// unlocking and placement of the level
	public bool shouldLevelBeUnlocked;
	/// <summary>
	/// The attribute keeps this flag out of serialization, so it is runtime state only. The
	/// constructor always starts it at false, whatever shouldLevelBeUnlocked says.
	/// </summary>
	[System.NonSerialized]
	public bool isLevelUnlocked;
	public LevelAppearsBefore appearsBefore;
	public int placementWithinSection;

	public CustomLevelData(string levelName,
				string enemyName,
				string enemyFlavorText,
				EnemyPrefab enemyPrefab,
				int spawnBlocksEvery,
				bool hasPowerUpSpawns,
				EnemyAudio enemyAudio,
				int attacksEvery,
				float maxHealth,
				EnemyAttackType enemyAttack,
				StaticVariables.EnemyDifficulty enemyDifficulty,
				LevelAppearsBefore appearsBefore,
				int placementWithinSection,
				bool shouldLevelBeUnlocked = false) {
		this.levelName = levelName;
		this.enemyName = enemyName;
		this.enemyFlavorText = enemyFlavorText;
		this.enemyPrefab = enemyPrefab;
		this.spawnBlocksEvery = spawnBlocksEvery;
		this.hasPowerUpSpawns = hasPowerUpSpawns;
		this.enemyAudio = enemyAudio;
		this.attacksEvery = attacksEvery;
		this.maxHealth = maxHealth;
		this.enemyAttack = enemyAttack;
		this.enemyDifficulty = enemyDifficulty;
		this.appearsBefore = appearsBefore;
		this.shouldLevelBeUnlocked = shouldLevelBeUnlocked;
		isLevelUnlocked = false;
		this.placementWithinSection = placementWithinSection;
		// The label reads appearsBefore, which is assigned above, so this call must stay after
		// that assignment.
		SetLevelIndicator(this.placementWithinSection);
	}

	/// <summary>
	/// Only the content fields change here. appearsBefore, placementWithinSection, the unlock
	/// flags, enemyDifficulty and the label are left as they were, so the label does not need
	/// rebuilding.
	/// </summary>
	public void UpdateCustomLevelData(string levelName,
									  string enemyName,
									  string enemyFlavorText,
									  EnemyPrefab enemyPrefab,
									  int spawnBlocksEvery,
									  bool hasPowerUpSpawns,
									  EnemyAudio enemyAudio,
									  int attacksEvery,
									  float maxHealth,
									  EnemyAttackType enemyAttack) {
		this.levelName = levelName;
		this.enemyName = enemyName;
		this.enemyFlavorText = enemyFlavorText;
		this.enemyPrefab = enemyPrefab;
		this.spawnBlocksEvery = spawnBlocksEvery;
		this.hasPowerUpSpawns = hasPowerUpSpawns;
		this.enemyAudio = enemyAudio;
		this.attacksEvery = attacksEvery;
		this.maxHealth = maxHealth;
		this.enemyAttack = enemyAttack;
	}

	public void SetLevelIndicator(int setIndex) {
		// The section number is the enum's integer value plus one. For example, an underlying
		// value of 0 with setIndex 3 gives "Level 1-3". setIndex is not written back to
		// placementWithinSection.
		levelIndicator = "Level " + ((int)appearsBefore + 1) + "-" + setIndex;
	}

	public override string ToString() {
		// For example, "Level 1-3 (My Level)"; before SetLevelIndicator has run, the label part is
		// null and C# concatenation leaves it empty.
		return levelIndicator + " (" + levelName + ")";
	}

	public string GetLevelIndicator() {
		return levelIndicator;
	}
}

public class CustomLevel : AbstractLevel
{
	
	private EnemyBehavior enemyBehavior;
	private Vector3 enemySpawnPos;
	private CustomLevelData customLevelToLoad;
	
	public string Mixpanel_currentLevel;

	protected override void Awake()
	{
		base.Awake();

		// A null value here makes the prefab lookup below throw.
		customLevelToLoad = StaticVariables.currentCustomLevel;

		enemySpawnPos = new Vector3(8.6f, 3.4855f, -1.6f);
		
		// The resource path comes from the enum member's name, so each EnemyPrefab name must match
		// a prefab under Resources/Prefabs/Enemies. A missing prefab makes Resources.Load return
		// null, and the Instantiate call then fails.
		enemyPrefab = Resources.Load<GameObject>("Prefabs/Enemies/" + customLevelToLoad.enemyPrefab.ToString());
		enemy = Instantiate(enemyPrefab, enemySpawnPos, Quaternion.identity) as GameObject;
		
		hasPowerUpSpawns = customLevelToLoad.hasPowerUpSpawns;
		// Enum names stand in for the hand-written strings that the fixed levels assign, such as
		// "zombie".
		enemyString = customLevelToLoad.enemyAudio.ToString();

		enemyBehavior = enemy.AddComponent<EnemyBehavior>();
		enemyBehavior.attackEvery = customLevelToLoad.attacksEvery;
		enemyBehavior.difficulty = customLevelToLoad.enemyDifficulty;
		enemyBehavior.maxHealth = customLevelToLoad.maxHealth;
		// The attack is passed on as the enum's name. ShowEnemyInfo switches on the same enum
		// value.
		enemyBehavior.enemyAttackString = customLevelToLoad.enemyAttack.ToString();
		
		// Add the EnemyAttack that will be going off during combat
		AddEnemyAttack(enemy, enemyBehavior.enemyAttackString);
		
		// this will spawn a certain number of blocks once a certain amount of matches has been done
		// attach to the board game controller
		SpawnBlockAbstract fillMatch = boardBehavior.gameObject.AddComponent<FillBoardEveryMatch>();;
		// spawnBlocksEvery becomes the refill threshold, as the fixed levels' constants do, for
		// example 19 or 20.
		fillMatch.numBlocksClearedNeeded = customLevelToLoad.spawnBlocksEvery;

		level = LevelSelectionScript.Levels.Custom;

		// Copies the label, for example "Level 1-3", into this public string field for outside
		// readers.
		Mixpanel_currentLevel = customLevelToLoad.GetLevelIndicator();
	}

	protected override void Start()
	{
		base.Start();
		// Parenting the warning to the enemy makes it follow the enemy. The offsets, rotation and
		// scale match Level1 and Level6.
		attackWarning.transform.parent = enemy.transform;
		attackWarning.transform.localPosition = new Vector3(0.9f, 1.4f, 0);
		attackWarning.transform.localEulerAngles = new Vector3(0,0, 340.165f);
		attackWarning.transform.localScale = new Vector3(.45f, .45f, .45f);

		GamePlayGUIPlacement.RepositionEnemy();
	}

	/// <summary>
	/// An enemyAttack value that neither switch lists shows no example and leaves flavorText
	/// unchanged.
	/// </summary>
	public override void ShowEnemyInfo()
	{
		string enemyName = customLevelToLoad.enemyName;
		string attackHeader = "Enemy Attack Pattern:";
		string sawToothText = "Destroys blocks in \na jagged pattern.";
		string crossText = "Destroys an entire \ncolumn and row.";
		string columnText = "Destroys an entire column.";
		string deadBlocksText = "Replaces random blocks with \nuseless hunks of metal.";
		string rowText = "Destroys an entire row.";
		string square3Text = "Destroys a 3x3 square.";
		string square2Text = "Destroys a 2x2 square.";
		string randomBlocksText = "Destroys random blocks.";
		string randomAttackText = "Randomly chooses any one of \nthe previously seen attacks.";
		string flavorText = customLevelToLoad.enemyFlavorText;

		// show an example of the enemy's attack
		switch (customLevelToLoad.enemyAttack)
		{
		case EnemyAttackType.ClearRowAttack:
			ShowExample(ExampleType.ClearRow);
			break;
		case EnemyAttackType.ClearRandomSquare2:
			ShowExample(ExampleType.ClearSquare);
			break;
		case EnemyAttackType.ClearRandomSquare3:
			ShowExample(ExampleType.ClearSquare3);
			break;
		case EnemyAttackType.DeadRandomBlocks8:
			ShowExample(ExampleType.DeadBlocks);
			break;
		case EnemyAttackType.ClearRandomBlocks8:
			ShowExample(ExampleType.ClearRandom);
			break;
		case EnemyAttackType.ClearSawTooth:
			ShowExample(ExampleType.SawTooth);
			break;
		case EnemyAttackType.ClearCrossAttack:
			ShowExample(ExampleType.ClearCross);
			break;
		case EnemyAttackType.ClearColumnAttack:
			ShowExample(ExampleType.ClearColumn);
			break;
		case EnemyAttackType.Random:
			ShowExample(ExampleType.HellaRandom);
			break;
		}

		// without flavor text, describe the attack instead
		if (string.IsNullOrEmpty(flavorText))
		{
			switch (customLevelToLoad.enemyAttack)
			{
			case EnemyAttackType.ClearRowAttack:
				flavorText = rowText;
				break;
			case EnemyAttackType.ClearRandomSquare3:
				flavorText = square3Text;
				break;
			case EnemyAttackType.ClearRandomSquare2:
				flavorText = square2Text;
				break;
			case EnemyAttackType.DeadRandomBlocks8:
				flavorText = deadBlocksText;
				break;
			case EnemyAttackType.ClearRandomBlocks8:
				flavorText = randomBlocksText;
				break;
			case EnemyAttackType.ClearCrossAttack:
				flavorText = crossText;
				break;
			case EnemyAttackType.ClearSawTooth:
				flavorText = sawToothText;
				break;
			case EnemyAttackType.ClearColumnAttack:
				flavorText = columnText;
				break;
			case EnemyAttackType.Random:
				flavorText = randomAttackText;
				break;
			}
			SetupInfoText(enemyName, 0, attackHeader, flavorText);
		}
		else
		{
			// Only the custom-text branch passes this extra false argument; the branch above
			// relies on the parameter's default.
			SetupInfoText(enemyName, 0, attackHeader, flavorText, false);
		}
	}
}
