/*
 * Sets up a fixed level: an AlphaPigBlue enemy that uses DeadRandomBlocks8, with attackEvery 4,
 * Medium difficulty and 100 health. Power-ups are on, and the board refills after 19 cleared
 * blocks. Start attaches the attack warning and plays a voice line after 0.5 s. Update plays
 * another line once at half health and marks completion when health reaches zero.
 */
using UnityEngine;
using System.Collections.Generic;


public class Level5 : AbstractLevel
{
	private EnemyBehavior eBehavior;
	public bool LevelComplete;
    Dictionary<string, object> dict = new Dictionary<string, object>();
    /// <summary>
    /// Cleared after the first half-health line so that it plays only once.
    /// </summary>
    bool doOnce = true;
	/*	Level 5 makes the enemies defense a bit higher
	 */
	protected static SoundManager _soundManager;
	private Vector3 enemySpawnPos;

	protected override void Awake()
	{
		base.Awake();
		enemySpawnPos = new Vector3(8.797348f, 3.02711f, -1.6f);
		
		enemyPrefab = Resources.Load("Prefabs/Enemies/AlphaPigBlue") as GameObject;
		enemy = Instantiate(enemyPrefab, enemySpawnPos, Quaternion.identity) as GameObject;
		hasPowerUpSpawns = true;
		enemyString = "alphaPig";
		eBehavior = enemy.AddComponent<EnemyBehavior>();
		// 4 matches the value in Level4; most other shown levels use 3.
		eBehavior.attackEvery = 4;
		eBehavior.difficulty = StaticVariables.EnemyDifficulty.Medium;
		eBehavior.maxHealth = 100;
		eBehavior.enemyAttackString = "DeadRandomBlocks8";

		// Add the EnemyAttack that will be going off during combat
		AddEnemyAttack(enemy, eBehavior.enemyAttackString);

		// this will spawn a certain number of blocks once a certain amount of matches has been done
		// attach to the board game controller
		SpawnBlockAbstract fillMatch = boardBehavior.gameObject.AddComponent<FillBoardEveryMatch>();
		// 19 is lower than the 20 or 22 used by the shown Level2, Level3, Level4 and Level6.
		fillMatch.numBlocksClearedNeeded = 19;
		LevelComplete = false;
		
		level = LevelSelectionScript.Levels.Lvl5;
	}

	protected override void Start()
	{
		base.Start();

        // Found here, after base.Start, and used both by the delayed call and by Update.
        _soundManager = GameObject.FindGameObjectWithTag("SoundManager").GetComponent<SoundManager>();
		attackWarning.transform.parent = enemy.transform;
		attackWarning.transform.localPosition = new Vector3(0.7f, 1.35f, 0);
		attackWarning.transform.localEulerAngles = new Vector3(0,0,350f);
		// The warning is scaled to 0.5, the largest of the shown levels.
		attackWarning.transform.localScale = new Vector3(.5f, .5f, .5f);

		GamePlayGUIPlacement.RepositionEnemy();
        Invoke("PlayLakSound", 0.5f);
    }

    void Update() {
        // With maxHealth 100, the line plays once health falls to 50 or below.
        if (eBehavior.health <= eBehavior.maxHealth / 2 && doOnce) {
            _soundManager.PlayYeahVO();
            Debug.Log("boss is at half health");
            doOnce = false;
        }
		
        // Once health reaches zero, this check runs again on every frame.
        if (eBehavior.health <= 0) {
			
            LevelComplete = true;
			dict["Level 50 Complete"] = LevelComplete;
        }
    }

    void PlayLakSound() {
        _soundManager.PlayOhNoVO();
    }
}
