/*
 * Sets up a level 8 boss fight. Awake spawns a purple spider enemy prefab at a fixed spot, gives
 * it an EnemyBehavior (hard difficulty, 110 max health, attackEvery 3), and adds a board component
 * that refills after 21 cleared blocks. Start attaches the attack warning to that enemy and
 * schedules an opening voice line. Update checks the enemy's health every frame.
 */
using UnityEngine;

public class Level8 : AbstractLevel {

    private EnemyBehavior eBehavior;

    public bool LevelComplete;

    protected static SoundManager _soundManager;

    private Vector3 enemySpawnPos;
    /// <summary>
    /// Lets the half-health voice line play a single time; Update clears it on the first trigger.
    /// </summary>
    private bool doOnce = true;

    System.Collections.Generic.Dictionary<string, object> dict =
        new System.Collections.Generic.Dictionary<string, object>();

    protected override void Awake() {
        base.Awake();
        
        enemySpawnPos = new Vector3(8.88771f, 2.852915f, -1.6f);
        enemyPrefab = Resources.Load("Prefabs/Enemies/SpidermanPurple") as GameObject;
        enemy = Instantiate(enemyPrefab, enemySpawnPos, Quaternion.identity) as GameObject;
        hasPowerUpSpawns = true;
        enemyString = "boss";
        eBehavior = enemy.AddComponent<EnemyBehavior>();
        eBehavior.attackEvery = 3;
        eBehavior.difficulty = StaticVariables.EnemyDifficulty.Hard;
        eBehavior.maxHealth = 110;
        eBehavior.enemyAttackString = "FinalBossAttack";
        AddEnemyAttack(enemy, eBehavior.enemyAttackString);
        var spawnBlocks = boardBehavior.gameObject.AddComponent<FillBoardEveryMatch>();
        spawnBlocks.numBlocksClearedNeeded = 21;

        LevelComplete = false;

        level = LevelSelectionScript.Levels.Lvl8;
    }

    protected override void Start() {
        base.Start();

        _soundManager = GameObject.FindGameObjectWithTag ("SoundManager").GetComponent<SoundManager> ();

        // Parenting first makes the local transform values below relative to the enemy that Awake
        // created.
        attackWarning.transform.parent = enemy.transform;
        attackWarning.transform.localPosition = new Vector3(0.55f, 1.6f, 0f);
        attackWarning.transform.localEulerAngles = new Vector3(0f, 0f, 350f);
        attackWarning.transform.localScale = new Vector3(0.45f, 0.45f, 0.45f);

        GamePlayGUIPlacement.RepositionEnemy();

        // Invoke finds the method by its string name, so renaming PlayLakSound breaks this
        // silently.
        Invoke("PlayLakSound", 0.5f);

    }

    void Update() {

        // With maxHealth 110, this fires once health reaches 55.
        if(eBehavior.health <= eBehavior.maxHealth/2 && doOnce) {
            _soundManager.PlayYeahVO();
            Debug.Log("boss is at half health");
            doOnce = false;
        }

        // This stays true after death, so both fields are rewritten every frame with the same
        // value.
        if (eBehavior.health <= 0 ) {
            LevelComplete = true;
            dict[ "Level 80 Complete"] = LevelComplete;

        }
    }

    private void PlayLakSound() {
        _soundManager.PlayOhNoVO();
    }
}
