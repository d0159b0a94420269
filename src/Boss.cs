/*
 * Boss level controller. Awake sets the level, spawns the boss prefab with an EnemyBehavior and
 * its boss attack, and adds a board refill rule that needs 21 cleared blocks. Start parents the
 * warning sign to the boss and schedules a voice line after half a second. Update plays another
 * voice line once, when health first falls to half.
 */
using UnityEngine;
using LitJson;

public class Boss : AbstractLevel
{
    private EnemyBehavior eBehavior;
    protected static SoundManager _soundManager;
    private Vector3 enemySpawnPos;

    /// <summary>
    /// base.Awake must run first, because RunNormalAwake uses the boardBehavior it caches.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        RunNormalAwake();
    }

    /// <summary>
    /// base.Start must run first. It finds attackWarning, which RunNormalStart reparents, and it
    /// also reassigns the static enemy by the Enemy tag.
    /// </summary>
    protected override void Start()
    {
        base.Start();
        RunNormalStart();
    }

    private void RunNormalAwake()
    {
        level = LevelSelectionScript.Levels.Boss;

        enemySpawnPos = new Vector3(9.131638f, 3.4855f, -1.6f);

        enemyPrefab = Resources.Load("Prefabs/Enemies/BigBossGuy") as GameObject;
        enemy = (GameObject)Instantiate(enemyPrefab, enemySpawnPos, Quaternion.identity);

        hasPowerUpSpawns = true;
        enemyString = "boss";

        eBehavior = enemy.AddComponent<EnemyBehavior>();
        eBehavior.attackEvery = 3;
        eBehavior.difficulty = StaticVariables.EnemyDifficulty.Easy;
        eBehavior.maxHealth = 250;
        eBehavior.enemyAttackString = "FinalBossAttack";
        AddEnemyAttack(enemy, eBehavior.enemyAttackString);

        SpawnBlockAbstract spawn = boardBehavior.gameObject.AddComponent<FillBoardEveryMatch>();
        spawn.numBlocksClearedNeeded = 21;
    }

    private bool doOnce = true;
    private void RunNormalStart()
    {
        _soundManager = GameObject.FindGameObjectWithTag("SoundManager").GetComponent<SoundManager>();

        attackWarning.transform.parent = enemy.transform;
        attackWarning.transform.localPosition = new Vector3(-0.9f, 1.2f, 0);
        attackWarning.transform.localEulerAngles = new Vector3(0, 0, 350);
        attackWarning.transform.localScale = new Vector3(-0.3f, .3f, .3f);

        GamePlayGUIPlacement.RepositionEnemy();

        Invoke("PlayLakSound", .5f);
    }

    private void Update()
    {
        // Integer halving of 250 gives 125, so the line plays once health is 125 or lower. doOnce
        // stops it from repeating.
        if (eBehavior.health <= eBehavior.maxHealth / 2 && doOnce)
        {
            _soundManager.PlayYeahVO();
            Debug.Log("boss is at half health");
            doOnce = false;
        }
    }

    private void PlayLakSound()
    {
        _soundManager.PlayOhNoVO();
    }

}
