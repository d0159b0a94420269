using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Second level: spider bat with 70 health and a column attack every 3.
/// </summary>
public class Level2 : AbstractLevel
{
	private EnemyBehavior eBehavior;
	public bool LevelComplete;
    Dictionary<string, object> dict = new Dictionary<string, object>();
    bool doOnce = true;
	/*	Level 2 is a a bit more complex, bringing grey
	 *	blocks into the mix and giving the player a
	 *	bit less room to breathe.
	 */

	protected static SoundManager _soundManager;
	private Vector3 enemySpawnPos;

	protected override void Awake()
	{
		base.Awake();

		enemySpawnPos = new Vector3(8.81f, 3.31f, -2.31f);
		enemyPrefab = Resources.Load("Prefabs/Enemies/SpiderBat") as GameObject;
		enemy = Instantiate(enemyPrefab, enemySpawnPos, Quaternion.identity) as GameObject;

		hasPowerUpSpawns = false;
		// the string of the attack sound that will be played when the appropriate attack occurs
		enemyString = "spiderBat";
		eBehavior = enemy.AddComponent<EnemyBehavior>();
		eBehavior.attackEvery = 3;
		eBehavior.difficulty = StaticVariables.EnemyDifficulty.Easy;
		eBehavior.maxHealth = 70;
		eBehavior.enemyAttackString = "ClearColumnAttack";

		// Add the EnemyAttack that will be going off during combat
		AddEnemyAttack(enemy, eBehavior.enemyAttackString);

		// this will spawn a certain number of blocks once a certain amount of matches has been done
		// attach to the board game controller
		SpawnBlockAbstract fillMatch = boardBehavior.gameObject.AddComponent<FillBoardEveryMatch>();
		// Refill threshold is one higher than Level1.
		fillMatch.numBlocksClearedNeeded = 20;

		LevelComplete = false;
		level = LevelSelectionScript.Levels.Lvl2;
	}

	protected override void Start()
	{
		base.Start();
        _soundManager = GameObject.FindGameObjectWithTag("SoundManager").GetComponent<SoundManager>();
		attackWarning.transform.parent = enemy.transform;
		attackWarning.transform.localPosition = new Vector3(0.2f, 0.85f, 0);
		attackWarning.transform.localEulerAngles = new Vector3(0,0, 350f);
		// Smaller than the other levels to fit this enemy's sprite, in local units under the
		// enemy.
		attackWarning.transform.localScale = new Vector3(.25f, .25f, .25f);

		GamePlayGUIPlacement.RepositionEnemy();

        Invoke("PlayLakSound", 0.5f);
    }

    void Update() {
        // doOnce limits this to one play. With maxHealth 70 it fires once health reaches 35 or
        // less.
        if (eBehavior.health <= eBehavior.maxHealth / 2 && doOnce) {
            _soundManager.PlayYeahVO();
            Debug.Log("boss is at half health");
            doOnce = false;
        }
		
        // Repeats every frame after death and writes the same key again.
        if (eBehavior.health <= 0) {
			
            LevelComplete = true;
			dict["Level 20 Complete"] = LevelComplete;
        }
    }

    void PlayLakSound() {
        _soundManager.PlayOhNoVO();
    }
}
