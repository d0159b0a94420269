/*
 * Sets up a fixed level: a Spiderman enemy that uses ClearSawTooth every 3, with 70 health and
 * power-ups on. The board refills after 20 cleared blocks. Start attaches the attack warning to
 * the enemy and plays a voice line after 0.5 s. Update plays a second line once at half health and
 * marks the level complete once health reaches zero.
 */
using UnityEngine;
using System.Collections.Generic;


public class Level3 : AbstractLevel
{
	private EnemyBehavior eBehavior;
	public bool LevelComplete;
    Dictionary<string, object> dict = new Dictionary<string, object>();
    /// <summary>
    /// Keeps the half-health voice line from replaying each frame after the threshold is crossed.
    /// </summary>
    bool doOnce = true;
	/*	Level 3 is the first level that there
	 *	are power-ups
	 */
	protected static SoundManager _soundManager;
	private Vector3 enemySpawnPos;

	protected override void Awake()
	{
		base.Awake();
		enemySpawnPos = new Vector3(8.88771f, 2.852915f, -1.6f);
		
		enemyPrefab = Resources.Load("Prefabs/Enemies/Spiderman") as GameObject;
		enemy = Instantiate(enemyPrefab, enemySpawnPos, Quaternion.identity) as GameObject;
		// Power-ups are on from this level onward; Level1 and Level2 turn them off.
		hasPowerUpSpawns = true;
		enemyString = "spiderman";
		eBehavior = enemy.AddComponent<EnemyBehavior>();
		eBehavior.attackEvery = 3;
		eBehavior.difficulty = StaticVariables.EnemyDifficulty.Easy;
		eBehavior.maxHealth = 70;
		eBehavior.enemyAttackString = "ClearSawTooth";

        // Add the EnemyAttack that will be going off during combat
        AddEnemyAttack(enemy, eBehavior.enemyAttackString);

		// this will spawn a certain number of blocks once a certain amount of matches has been done
		// attach to the board game controller
		SpawnBlockAbstract fillMatch = boardBehavior.gameObject.AddComponent<FillBoardEveryMatch>();
		fillMatch.numBlocksClearedNeeded = 20;
		LevelComplete = false;
		
		level = LevelSelectionScript.Levels.Lvl3;
	}

	protected override void Start()
	{
		base.Start();

        // Unity runs Start before the first Update, so Update can use the sound manager found
        // here.
        _soundManager = GameObject.FindGameObjectWithTag("SoundManager").GetComponent<SoundManager>();
		attackWarning.transform.parent = enemy.transform;
		attackWarning.transform.localPosition = new Vector3(0.55f, 1.6f, 0);
		attackWarning.transform.localEulerAngles = new Vector3(0,0,350f);
		attackWarning.transform.localScale = new Vector3(.45f, .45f, .45f);

		GamePlayGUIPlacement.RepositionEnemy();

        Invoke("PlayLakSound", 0.5f);
    }

    void Update() {
        // The threshold is maxHealth / 2, for example 70 / 2 = 35, so health of 35 or less
        // triggers the line once.
        if (eBehavior.health <= eBehavior.maxHealth / 2 && doOnce) {
            _soundManager.PlayYeahVO();
            Debug.Log("boss is at half health");
            doOnce = false;
        }
		
        // This stays true on every later frame, so the assignments repeat each frame while health
        // is zero or below.
        if (eBehavior.health <= 0) {
			
            LevelComplete = true;
			dict["Level 30 Complete"] = LevelComplete;
        }
    }

    void PlayLakSound() {
        _soundManager.PlayOhNoVO();
    }
}
