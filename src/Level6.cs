using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Sixth level: green big zombie with 100 health and a cross attack every 3 at Medium.
/// </summary>
public class Level6 : AbstractLevel
{
	private EnemyBehavior eBehavior;
	public bool LevelComplete;
    Dictionary<string, object> dict = new Dictionary<string, object>();
    bool doOnce = true;
	/*	Level 6 adds successful combat pressure, bring the
	 *	effects of combat closer to the player as the next
	 *	levels consistently challenge the player with 9
	 *	(count 'em!) non-grey blocks.
	 */
	protected static SoundManager _soundManager;
	private Vector3 enemySpawnPos;

	protected override void Awake()
	{
		base.Awake();
		// Same spawn point as Level1, which also uses a big zombie prefab.
		enemySpawnPos = new Vector3(8.6f, 3.4855f, -1.6f);
		
		enemyPrefab = Resources.Load("Prefabs/Enemies/BigZombieGreen") as GameObject;
		enemy = Instantiate(enemyPrefab, enemySpawnPos, Quaternion.identity) as GameObject;
		hasPowerUpSpawns = true;
		enemyString = "zombie";
		eBehavior = enemy.AddComponent<EnemyBehavior>();
		eBehavior.attackEvery = 3;
		eBehavior.difficulty = StaticVariables.EnemyDifficulty.Medium;
		eBehavior.maxHealth = 100;
		eBehavior.enemyAttackString = "ClearCrossAttack";

		// Add the EnemyAttack that will be going off during combat
		AddEnemyAttack(enemy, eBehavior.enemyAttackString);

		// this will spawn a certain number of blocks once a certain amount of matches has been done
		// attach to the board game controller
		SpawnBlockAbstract fillMatch = boardBehavior.gameObject.AddComponent<FillBoardEveryMatch>();
		fillMatch.numBlocksClearedNeeded = 20;
		LevelComplete = false;
		
		level = LevelSelectionScript.Levels.Lvl6;
	}

	protected override void Start()
	{
		base.Start();

        _soundManager = GameObject.FindGameObjectWithTag("SoundManager").GetComponent<SoundManager>();
		attackWarning.transform.parent = enemy.transform;
		// Same warning placement as Level1 for the shared zombie body shape.
		attackWarning.transform.localPosition = new Vector3(0.9f, 1.4f, 0);
		attackWarning.transform.localEulerAngles = new Vector3(0,0,340.165f);
		attackWarning.transform.localScale = new Vector3(.45f, .45f, .45f);

		GamePlayGUIPlacement.RepositionEnemy();
        // Invoked by name after 0.5 s, so keep the string and the method name matching.
        Invoke("PlayLakSound", 0.5f);
    }

    void Update() {
        // Plays one time only, once health reaches 50 or below with maxHealth 100.
        if (eBehavior.health <= eBehavior.maxHealth / 2 && doOnce) {
            _soundManager.PlayYeahVO();
            Debug.Log("boss is at half health");
            doOnce = false;
        }
		
        // Stays set after the enemy dies, so this branch repeats every frame.
        if (eBehavior.health <= 0) {
			
            LevelComplete = true;
			dict["Level 60 Complete"] = LevelComplete;
        }
    }

    void PlayLakSound() {
        _soundManager.PlayOhNoVO();
    }
}
