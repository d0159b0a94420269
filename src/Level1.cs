using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// First fixed level: zombie with 50 health, row attack every 3, and no power-ups.
/// </summary>
public class Level1 : AbstractLevel
{
	private EnemyBehavior eBehavior;
	public bool LevelComplete;
    Dictionary<string, object> dict = new Dictionary<string, object>();
    bool doOnce = true;
	/*	Level 1 is a simple level essentially meant
	 *	to make the player feel like the thing they do
	 *	actually will make the player's life better
	 */
	protected static SoundManager _soundManager;
	private Vector3 enemySpawnPos;

	protected override void Awake()
	{
		base.Awake();

		enemySpawnPos = new Vector3(8.6f, 3.4855f, -1.6f);
		
		enemyPrefab = Resources.Load("Prefabs/Enemies/BigZombie") as GameObject;
		Debug.Log(enemyPrefab);
		enemy = Instantiate(enemyPrefab, enemySpawnPos, Quaternion.identity) as GameObject;
		hasPowerUpSpawns = false;
		enemyString = "zombie";
		eBehavior = enemy.AddComponent<EnemyBehavior>();
		eBehavior.attackEvery = 3;
		eBehavior.difficulty = StaticVariables.EnemyDifficulty.Easy;
		eBehavior.maxHealth = 50;
		eBehavior.enemyAttackString = "ClearRowAttack";

		// Add the EnemyAttack that will be going off during combat
		AddEnemyAttack(enemy, eBehavior.enemyAttackString);
		
		// this will spawn a certain number of blocks once a certain amount of matches has been done
		// attach to the board game controller
		SpawnBlockAbstract fillMatch = boardBehavior.gameObject.AddComponent<FillBoardEveryMatch>();
		// Number of cleared blocks needed before the board refills.
		fillMatch.numBlocksClearedNeeded = 19;
		LevelComplete = false;
		
		level = LevelSelectionScript.Levels.Lvl1;
	}

	protected override void Start()
	{
		base.Start();

        _soundManager = GameObject.FindGameObjectWithTag("SoundManager").GetComponent<SoundManager>();

		attackWarning.transform.parent = enemy.transform;
		attackWarning.transform.localPosition = new Vector3(0.9f, 1.4f, 0);
		attackWarning.transform.localEulerAngles = new Vector3(0,0, 340.165f);
		attackWarning.transform.localScale = new Vector3(.45f, .45f, .45f);

		GamePlayGUIPlacement.RepositionEnemy();

        // Called by name after 0.5 s. Renaming the method stops the sound without any error.
        Invoke("PlayLakSound", 0.5f);
    }

    void Update() {
        // doOnce keeps the voice line to one play. With maxHealth 50 it fires once health reaches
        // 25 or less.
        if (eBehavior.health <= eBehavior.maxHealth / 2 && doOnce) {
            _soundManager.PlayYeahVO();
            Debug.Log("boss is at half health");
            doOnce = false;
        }
        // Stays true every frame after the enemy dies, so the same key is rewritten each frame.
        if (eBehavior.health <= 0) {
			
            LevelComplete = true;
			dict["Level 10 Complete"] = LevelComplete;
        }
    }

    void PlayLakSound() {
        _soundManager.PlayOhNoVO();
    }
}
