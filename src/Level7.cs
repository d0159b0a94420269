/*
 * Sets up a fixed level with the same MermaidRed prefab, spawn point and warning placement as
 * Level4. The enemy uses ClearRandomBlocks8 every 3, at Hard difficulty with 110 health. The board
 * refills after 19 cleared blocks. Start attaches the warning and plays a voice line after 0.5 s;
 * Update plays another line at half health and flags completion at zero.
 */
using UnityEngine;
using System.Collections.Generic;


public class Level7 : AbstractLevel
{
 	private EnemyBehavior eBehavior;
	public bool LevelComplete;
    Dictionary<string, object> dict = new Dictionary<string, object>();
    bool doOnce = true;
	/*	Level 7 makes it so successful matches do more damage
	 */
	protected static SoundManager _soundManager;
	private Vector3 enemySpawnPos;

	protected override void Awake()
	{
		base.Awake();
		enemySpawnPos = new Vector3(8.979485f, 2.869885f, -1.6f);
		
		// This prefab is also loaded by Level4, so both levels show the same enemy model.
		enemyPrefab = Resources.Load("Prefabs/Enemies/MermaidRed") as GameObject;
		enemy = Instantiate(enemyPrefab, enemySpawnPos, Quaternion.identity) as GameObject;
		hasPowerUpSpawns = true;
		enemyString = "mermaid";
		eBehavior = enemy.AddComponent<EnemyBehavior>();
		eBehavior.attackEvery = 3;
		// Hard is set here, while the shown Level1 to Level6 use Easy or Medium.
		eBehavior.difficulty = StaticVariables.EnemyDifficulty.Hard;
		// 110 is the highest maxHealth among the shown levels.
		eBehavior.maxHealth = 110;
		eBehavior.enemyAttackString = "ClearRandomBlocks8";

		// Add the EnemyAttack that will be going off during combat
		AddEnemyAttack(enemy, eBehavior.enemyAttackString);

		// this will spawn a certain number of blocks once a certain amount of matches has been done
		// attach to the board game controller
		SpawnBlockAbstract fillMatch = boardBehavior.gameObject.AddComponent<FillBoardEveryMatch>();
		fillMatch.numBlocksClearedNeeded = 19;
		LevelComplete = false;
		
		level = LevelSelectionScript.Levels.Lvl7;
	}

	protected override void Start()
	{
		base.Start();

        _soundManager = GameObject.FindGameObjectWithTag("SoundManager").GetComponent<SoundManager>();
		attackWarning.transform.parent = enemy.transform;
		attackWarning.transform.localPosition = new Vector3(-1.25f, 0.8f, 0);
		attackWarning.transform.localEulerAngles = new Vector3(0,0,330f);
		// The negative x scale mirrors the warning horizontally, as in Level4.
		attackWarning.transform.localScale = new Vector3(-.45f, .45f, .45f);
		GamePlayGUIPlacement.RepositionEnemy();
        Invoke("PlayLakSound", 0.5f);
    }

    void Update() {
        // With maxHealth 110, the threshold is 55, so the line plays once health is at or below
        // 55.
        if (eBehavior.health <= eBehavior.maxHealth / 2 && doOnce) {
            _soundManager.PlayYeahVO();
            Debug.Log("boss is at half health");
            doOnce = false;
        }
		
        if (eBehavior.health <= 0) {
			
            // Stays true after the first frame with zero health; nothing shown resets it.
            LevelComplete = true;
			dict["Level 70 Complete"] = LevelComplete;
        }
    }

    void PlayLakSound() {
        _soundManager.PlayOhNoVO();
    }
}
