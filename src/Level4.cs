using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Fourth level: red mermaid with 100 health, a 3x3 square attack every 4 turns, and Medium
/// difficulty.
/// </summary>
public class Level4 : AbstractLevel
{
	private EnemyBehavior eBehavior;
	public bool LevelComplete;
    Dictionary<string, object> dict = new Dictionary<string, object>();
    bool doOnce = true;
	/*	Level 4 adds more health to the enemy compared to
	 *	the player who probably starts to wonder how he'll
	 *	ever win...
	 */
	protected static SoundManager _soundManager;
	private Vector3 enemySpawnPos;

	protected override void Awake()
	{
		base.Awake();
		enemySpawnPos = new Vector3(8.979485f, 2.869885f, -1.6f);
		
		enemyPrefab = Resources.Load("Prefabs/Enemies/MermaidRed") as GameObject;
		enemy = Instantiate(enemyPrefab, enemySpawnPos, Quaternion.identity) as GameObject;
		hasPowerUpSpawns = true;
		enemyString = "mermaid";
		eBehavior = enemy.AddComponent<EnemyBehavior>();
		// Attacks less often than earlier levels, balanced against the larger health pool.
		eBehavior.attackEvery = 4;
		eBehavior.difficulty = StaticVariables.EnemyDifficulty.Medium;
		eBehavior.maxHealth = 100;
		eBehavior.enemyAttackString = "ClearRandomSquare3";

        // Add the EnemyAttack that will be going off during combat
        AddEnemyAttack(enemy, eBehavior.enemyAttackString);

		// this will spawn a certain number of blocks once a certain amount of matches has been done
		// attach to the board game controller
		SpawnBlockAbstract fillMatch = boardBehavior.gameObject.AddComponent<FillBoardEveryMatch>();
		fillMatch.numBlocksClearedNeeded = 22;
		LevelComplete = false;
		
		level = LevelSelectionScript.Levels.Lvl4;
	}

	protected override void Start()
	{
		base.Start();

        _soundManager = GameObject.FindGameObjectWithTag("SoundManager").GetComponent<SoundManager>();
		attackWarning.transform.parent = enemy.transform;
		attackWarning.transform.localPosition = new Vector3(-1.25f, 0.8f, 0);
		attackWarning.transform.localEulerAngles = new Vector3(0,0,330f);
		// The negative x scale mirrors the warning, and the negative x position puts it on the
		// enemy's other side.
		attackWarning.transform.localScale = new Vector3(-.45f, .45f, .45f);
		GamePlayGUIPlacement.RepositionEnemy();

        Invoke("PlayLakSound", 0.5f);
    }

    void Update() {
        // Plays once. With maxHealth 100 it fires at 50 or below.
        if (eBehavior.health <= eBehavior.maxHealth / 2 && doOnce) {
            _soundManager.PlayYeahVO();
            Debug.Log("boss is at half health");
            doOnce = false;
        }
		
        // Keeps running after death and overwrites the same key each frame.
        if (eBehavior.health <= 0) {
			
            LevelComplete = true;
			dict["Level 40 Complete"] = LevelComplete;
        }
    }

    void PlayLakSound() {
        _soundManager.PlayOhNoVO();
    }
}
