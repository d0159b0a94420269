using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Tuning tables and random formulas for generated levels. The enemy is picked by game stage and
/// boss status. Attack rate, block refills and health mix a boss-status term, a stage term and a
/// difficulty percentage.
/// </summary>
public class LevelGenerationConstants {

	public enum EnemyPrefabType {
		NormalEnemy,													// Enemy Spawns on all appropriate levels
		MiniBoss,														// Miniboss Spawns means normals will NOT
		Boss,															// Boss spawns means nothing else will
		NormalOrMiniboss,												// This is useful to use with BossProgressBeadMap levels to give some Miniboss before the boss is up
		AnyBoss,														// RARELY USED, used to spawn prefabs labeled Boss and MiniBoss but NOT NormalEnemy
		AllTypes
	}

	private const int ENEMY_ATTACK_EVERY_MIN 	= 2;				// Minimum attack amount for local random equation for enemy
	private const int ENEMY_ATTACK_EVERY_MAX 	= 15;				// Maximum attack amount for local random equation for enemy

	private const int SPAWN_BLOCKS_EVERY_MIN 	= 2;				// Minmimum  of blocks cleared is used for Local Random Equation for Spawn
	private const int SPAWN_BLOCKS_EVERY_MAX 	= 15;				// Maximum amount of blocks cleared for Local Random Equation for Spawn

	private const int ENEMY_MAX_HEALTH_MIN 		= 50;				// Minmimum amount of enemy expected health is used for Local Random Equation for MaxHealth
	private const int ENEMY_MAX_HEALTH_MAX 		= 400;				// Maximum amount of enemy expected health for Local Random Equation for MaxHealthon for MaxHealth

    public string[,] enemyNameFlavor = new string[,]
    {
        {
            "Big Zombie",
            "FlavorText for Big Zombie"
        },

        {
            "Alpha Pig",
            "FlavorText for Alpha Pig"
        },

        {
            "Mermaid",
            "FlavorText for Mermaid"
        },

        {
            "Spidertron",
            "FlavorText for Spidertron"
        },

        {
            "Alpha Pig 2.0",
            "FlavorText for Alpha Pit 2.0"
        },

        {
            "Mech-Zombie",
            "FlavorText for Mech-Zombie"
        },

        {
            "Spidertron 2.0",
            "FlavorText for Spidertron 2.0"
        },

        {
            "Sister Mermaid",
            "FlavorText for Sister Mermaid"
        },

        {
            "Spider Bat",
            "FlavorText for Spider Bat"
        },

        {
            "Hover Head",
            "FlavorText for Hover Head"
        },

        {
            "Minotaur",
            "FlavorText for Minotaur"
        },

        {
            "Big Boss Guy",
            "FlavorText for Big Boss Guy"
        },
    };

    /// <summary>
    /// Row i must match EnemyPrefab value i, enemyNameFlavor row i and enemySpawnRestriction row i.
    /// CalculateEnemyPrefab casts the row index straight to EnemyPrefab.
    /// </summary>
    public EnemyScriptables[] enemyScriptables = new EnemyScriptables[]
    {
        new EnemyScriptables(EnemyPrefab.BigZombie, EnemyAudio.zombie, EnemyAttackType.ClearRowAttack, false, EnemyPrefabType.NormalEnemy),
        new EnemyScriptables(EnemyPrefab.AlphaPig, EnemyAudio.alphaPig, EnemyAttackType.ClearRandomSquare2, false, EnemyPrefabType.NormalEnemy),
        new EnemyScriptables(EnemyPrefab.Mermaid, EnemyAudio.mermaid, EnemyAttackType.ClearRandomBlocks6, false, EnemyPrefabType.NormalEnemy),
		new EnemyScriptables(EnemyPrefab.Spiderman, EnemyAudio.spiderman, EnemyAttackType.ClearRandomSquare3, true, EnemyPrefabType.NormalEnemy),
		new EnemyScriptables(EnemyPrefab.AlphaPigBlue, EnemyAudio.alphaPig, EnemyAttackType.DeadRandomBlocks6, true, EnemyPrefabType.NormalEnemy),
		new EnemyScriptables(EnemyPrefab.BigZombieGreen, EnemyAudio.zombie, EnemyAttackType.ClearRowAttack, true, EnemyPrefabType.MiniBoss),
		new EnemyScriptables(EnemyPrefab.SpidermanPurple, EnemyAudio.spiderman, EnemyAttackType.DeadRandomBlocks8, true, EnemyPrefabType.NormalEnemy),
		new EnemyScriptables(EnemyPrefab.MermaidRed, EnemyAudio.mermaid, EnemyAttackType.ClearRandomBlocks8, true, EnemyPrefabType.NormalEnemy),
		new EnemyScriptables(EnemyPrefab.SpiderBat, EnemyAudio.spiderBat, EnemyAttackType.Random, true, EnemyPrefabType.NormalEnemy),
		new EnemyScriptables(EnemyPrefab.HoverHead, EnemyAudio.hoverHead, EnemyAttackType.ClearCrossAttack, true, EnemyPrefabType.NormalOrMiniboss),
		new EnemyScriptables(EnemyPrefab.Minotaur, EnemyAudio.minotaur, EnemyAttackType.ClearSawTooth, true, EnemyPrefabType.NormalOrMiniboss),
		new EnemyScriptables(EnemyPrefab.BigBossGuy, EnemyAudio.boss, EnemyAttackType.Random, true, EnemyPrefabType.Boss),
    };

/*
 * enemySpawnRestriction, defines where each enemy can and cannot spawn.
 * These value must in sync with the order that the enemies are defined in enemyScriptables[]
 */

	private StaticVariables.ProgressionCurve[,] enemySpawnRestriction =
    {

		// Big Zombie
        {
            StaticVariables.ProgressionCurve.EarlyGame,
            StaticVariables.ProgressionCurve.EarlyGame
        },
			
		// Alpha Pig
        {
			StaticVariables.ProgressionCurve.EarlyGame,
			StaticVariables.ProgressionCurve.EarlyMidGame
        },

		// Mermaid
        {
			StaticVariables.ProgressionCurve.EarlyMidGame,
			StaticVariables.ProgressionCurve.EarlyMidGame
        },

		// SpiderMan
        {
			StaticVariables.ProgressionCurve.EarlyMidGame,
			StaticVariables.ProgressionCurve.MidGame
        },

		// Alpha Pig 2.0
        {
			StaticVariables.ProgressionCurve.MidGame,
			StaticVariables.ProgressionCurve.MidGame
        },

		// Big Zombie Mini Boss
        {
			StaticVariables.ProgressionCurve.EarlyGame,
			StaticVariables.ProgressionCurve.EndGame
        },

		// Mr. Spidey (Red)
        {
			StaticVariables.ProgressionCurve.LateMidGame,
			StaticVariables.ProgressionCurve.LateMidGame
        },

		// Mermaid Red
        {
			StaticVariables.ProgressionCurve.LateGame,
			StaticVariables.ProgressionCurve.LateGame
        },

		// Spider Bat
        {
			StaticVariables.ProgressionCurve.LateGame,
			StaticVariables.ProgressionCurve.EndGame
        },

		// Minimoth
        {
			StaticVariables.ProgressionCurve.EarlyMidGame,
			StaticVariables.ProgressionCurve.MidGame
        },

		// Minotaur
        {
			StaticVariables.ProgressionCurve.MidGame,
			StaticVariables.ProgressionCurve.LateMidGame
        },

		// Big Boss Guy
        {
			StaticVariables.ProgressionCurve.EarlyGame,
			StaticVariables.ProgressionCurve.EndGame
        },
    };

/*
 * pecentFactor contain the % variance in the random +/- percentage that can be applied
 * to both Global and Local Random Equations.
 *
 * The first value is the % variance in the % variance.  Meaning the % will very between
 * the min range and max range but that applied % could vary as well.
 *
 * The second and third value defines the Min and Max range value that the % variance
 * can be apppied.
 *
 * This variance is used for: EnemyMaxHealth, EnemyAttackEvery, and SpawnBlocksCleared
 */

    private float[,,] pecentFactor =
    {
        {
            // Percent Percent, min percent, max percent
            {  1.4f,   -5.0f,     5.0f },					// Percent for getting Max Health, -5% to +5% (45%-55%)

            {  0.8f,   -5.0f,     5.0f },					// Percent for getting Attack Every, -5% to +5% (35%-45%)

            {  0.9f,   -5.0f,     5.0f }					// Percent for getting Spawn Blocks Cleared, -5% to +5% (40%-50%)
        },

        {
            {  1.2f,   -5.0f,     5.0f },					// Percent for getting Max Health, -5% to +5% (45%-55%)

            {  1.0f,   -5.0f,     5.0f },					// Percent for getting Attack Every, -5% to +5% (45%-55%)

            {  1.0f,   -5.0f,     5.0f }					// Percent for getting Spawn Blocks Cleared, -5% to +5% (45%-55%)
        },

        {
            {  1.1f,   -5.0f,     5.0f },					// Percent for getting Max Health, -5% to +5% (45%-55%)

            {  1.2f,   -5.0f,     5.0f },					// Percent for getting Attack Every, -5% to +5% (55%-65%)

            {  1.14f,  -5.0f,     5.0f }					// Percent for getting Spawn Blocks Cleared, -5% to +5% (45%-55%)
        },
    };

/*
 *  localRandomBuffer contains the low end and high end ranges (effect applied * 100) for the
 *  Local Random Equation, and a Min and Max range that can be applied (+/-) to it.
 *
 *  For instance:
 *  {7, -1, 1} = min value 6, max value 8 for equation,
 *				 min range extine value -1, and max extreme 1.
 *	{70, 0, 20} = will not vary as min and max are zero and it will spawn 70.
 *
 *	These values correspond "EnemyMaxHealth, EnemyAttackEvery, and SpawnBlocksCleared" as well,
 *	They are divided (0.xx) by 100 and then their values are calculated.
 *
 */

    private int[,,] localRandomBuffer =
    {
        {
            { 7, -1, 1},							// 0.07 = {0.06 - 0.08} = [0.05,0.09] = {0.06-0.03} * {50-90}
            { 3, -1, 1},							// 0.03 = {0.02 - 0.04} = [0.01, 0.05] = {0.02-0.04} * {7-15}
            { 70, 0, 20}							// 0.70 = {0.70 - 0.70} = [0.70, 0.90] = {0.70-0.70} * {50-90}
        },

        {
            { 6, -1, 1},							// 0.06 = {0.05 - 0.07} = [0.04,0.08] = {0.05-0.03} * {60-100}
            { 4, -1, 1},							// 0.04 = {0.03 - 0.05} = [0.02, 0.05] = {0.03-0.05} * {5-15}
            { 90, -10, 20}							// 0.90 = {0.90 - 0.90} = [0.80, 1.10] = {0.90-0.65} * {50-90}
        },

        {
            { 5, -1, 1},							// 0.05 = {0.04 - 0.06} = [0.04,0.06] = {0.04-0.02} * {70-110}
            { 5, -1, 1},							// 0.05 = {0.05 - 0.05} = [0.03, 0.05] = {0.05-0.05} * {2-10}
            { 120, -10, 20}							// 1.20 = {1.20 - 1.20} = [1.10, 1.40] = {1.20-0.70} * {50-90}
        },

        {
            { 6, -1, 1},							// 0.06 = {0.05 - 0.07} = [0.05,0.07] = {0.05-0.03} * {70-130}
            { 4, -1, 1},							// 0.04 = {0.03 - 0.05} = [0.02, 0.05] = {0.03-0.05} * {5-15}
            { 150, -10, 20}							// 1.50 = {1.50 - 1.50} = [1.40, 1.70] = {1.50-0.80} * {50-90}
        },

        {
            { 5, -1, 1},							// 0.07 = {0.06 - 0.08} = [0.06,0.08] = {0.06-0.04} * {65-105}
            { 5, -1, 1},							// 0.05 = {0.05 - 0.05} = [0.03, 0.05] = {0.05-0.05} * {5-15}
            { 150, -10, 20}						// 1.50 = {1.50 - 1.50} = [1.40, 1.70] = {1.50-0.80} * {50-90}
        },

        {
            { 4, -1, 1},							// 0.04 = {0.03 - 0.05} = [0.03,0.05] = {0.03-0.01} * {70-110}
            { 6, -1, 1},							// 0.06 = {0.05 - 0.07} = [0.04, 0.06] = {0.05-0.07} * {3-12}
            { 180, -10, 20}							// 1.80 = {1.80 - 1.80} = [1.70, 2.00] = {1.80-0.90} * {50-90}
        },
    };

/*
 *  globalRandomBuffer contains the low end and high end ranges (effect applied) for the
 *  Global Random Equation, and a Min and Max range that can be applied (+/-) to it.
 *
 *  For instance:
 *  {7, -1, 1} = min value 6, max value 8 for equation,
 *				 min range extine value -1, and max extreme 1.
 *	{70, 0, 20} = will not vary as min and max are zero and it will spawn 70.
 *
 *	These values correspond "EnemyMaxHealth, EnemyAttackEvery, and SpawnBlocksCleared" as well,
 *
 */

    private int [ , , ] globalRandomBuffer =
    {
        {
            { 1,  0,  0},	                        // 1 * 50 = 50
            {-1,  0,  0},	                        // 1 * 7 = 7
            {0,  -10, 15},	                        // 0 * 50 = 0
        },

        {
            { 1,  0,  0},	                        // 1 * 60 = 60
            {-1,  0,  0},	                        // 1 * 6 = 6
            {15, -10, 15},	                        // 0.15 * 100 = 15
        },

        {
            { 0,  0,  0},	                        // 0 * 70 = 0
            {-1,  0,  0},	                        // 1 * 5 = 5
            {30, -10, 15},	                        // 0.30 * 100 = 30
        },

        {
            { 0,  0,  0},	                        // 0 * 80 = 0
            { 0,  0,  0},	                        // 0 * 4 = 0
            {50, -10, 15},	                        // 0.50 * 100 = 50
        },

        {
            {-1,  0,  0},	                        // -1 * 90 = -90
            { 0,  0,  0},	                        // 0 * 5 = 0
            {65, -10, 15},	                        // 0.65 * 100 = 65
        },

        {
            {-1,  0,  0},	                        // -1 * 100 = -100
            { 1,  0,  0},	                        // 1 * 6 = 6
            {80, -10, 15},	                        // 0.80 * 100 = 80
        },
    };

	/*
	 * CalculateEnemyPrefab
	 * Parameters:	Game Progression
	 * Return:		EnemyPrefab
	 *
	 * This code will go through each of the EnemyPrefab defininitions and filter out
	 * the enemies based on Game Progression, and EnemyPrefabType (normal, miniboss, or boss).
	 * After that filtering it will be determined by a random number.
	 */

	public EnemyPrefab CalculateEnemyPrefab(StaticVariables.ProgressionCurve gameProgression
											, StaticVariables.BossCurve bossProgression) {
		// Collects every prefab allowed for this stage and boss status, then picks one uniformly.
		List<EnemyPrefab> listOfEnemyPrefab = new List<EnemyPrefab>();
		bool addEnemy = false;

		// NUMBER_ENEMY_PREFAB must equal the row count of enemyScriptables and enemySpawnRestriction.
		// A larger number throws at the array index, and a smaller one never offers the last rows.
		for (int i = 0; i < (int)EnemyPrefab.NUMBER_ENEMY_PREFAB; i++) {
			addEnemy = false;											// Reset addEnemy back to false for each instance

			EnemyPrefabType prefabType = EnemyPrefabType.NormalEnemy;	// Reset this to NormalEnemy for each scriptables

            // The restriction pair is an inclusive stage range from the first entry to the second.
            // Both checks compare enum values, so the ProgressionCurve order sets what counts as
            // between.
            if (gameProgression >= enemySpawnRestriction[i, 0] && gameProgression <= enemySpawnRestriction[i, 1]) {
				
				prefabType = enemyScriptables[i].enemyType;

				// Boss status sets which prefab types qualify. Boss takes Boss, AnyBoss and
				// AllTypes. MiniBoss takes MiniBoss, NormalOrMiniboss and AllTypes. Both bead
				// states take NormalEnemy only. WorkingTowardsMiniBoss takes NormalEnemy and
				// AllTypes. Every other status takes NormalEnemy and NormalOrMiniboss.
				if (bossProgression == StaticVariables.BossCurve.Boss) {				// spawn boss prefab in the list
					if (prefabType == EnemyPrefabType.Boss
						|| prefabType == EnemyPrefabType.AllTypes
						|| prefabType == EnemyPrefabType.AnyBoss) {
						addEnemy = true;
					}
				} else if (bossProgression == StaticVariables.BossCurve.MiniBoss) {		// spawn miniboss prefab in the list
					if (prefabType == EnemyPrefabType.MiniBoss
						|| prefabType == EnemyPrefabType.AllTypes
						|| prefabType == EnemyPrefabType.NormalOrMiniboss) {
						addEnemy = true;
					}
				} else if (bossProgression == StaticVariables.BossCurve.JustBeatBoss	// spawn normal prefab in the list
							|| bossProgression == StaticVariables.BossCurve.JustBeadMiniBoss) {
					if (prefabType == EnemyPrefabType.NormalEnemy) {
						addEnemy = true;
					}
				} else if (bossProgression == StaticVariables.BossCurve.WorkingTowardsMiniBoss) {
					if (prefabType == EnemyPrefabType.NormalEnemy
						|| prefabType == EnemyPrefabType.AllTypes) {
						addEnemy = true;
					}
				} else {
					if (prefabType == EnemyPrefabType.NormalEnemy
						|| prefabType == EnemyPrefabType.NormalOrMiniboss) {
						addEnemy = true;
					}
				}

				if (addEnemy) { listOfEnemyPrefab.Add((EnemyPrefab) i); }
			}
		}

		// Only logs. An empty list still reaches the indexer below: Random.Range(0, 0) returns 0,
		// and indexing an empty List throws ArgumentOutOfRangeException.
		if (listOfEnemyPrefab.Count() == 0) {
			Debug.Log("ERROR Generating Enemy Prefab, No Possible Options for Game Progression: " + gameProgression + " and Boss Progres: " + bossProgression);
		}

		// The int overload of Random.Range excludes the max, so the index stays within 0 to Count
		// - 1.
		EnemyPrefab selectedEnemyPrefab = listOfEnemyPrefab[Random.Range(0, listOfEnemyPrefab.Count())];

		return selectedEnemyPrefab;
	}

    /// <summary>
    /// One row of enemy settings. id is kept in the struct but nothing outside it reads it.
    /// </summary>
    public struct EnemyScriptables {
        EnemyPrefab id;
        public EnemyAudio audio;
        public EnemyAttackType attackType;
        public bool powerUps;
        public EnemyPrefabType enemyType;

        public EnemyScriptables(
            EnemyPrefab id,
            EnemyAudio audio,
            EnemyAttackType attackType,
            bool powerUps,
			EnemyPrefabType enemyType)
        {
            this.id = id;
            this.audio = audio;
            this.attackType = attackType;
            this.powerUps = powerUps;
            this.enemyType = enemyType;
        }
    }

    /// <summary>
    /// One entry per ProgressionCurve value, read by casting the stage to int. Six entries cover
    /// six stages, and a stage past the end throws.
    /// </summary>
    private LevelAppearsBefore[] generatedLevelAppearsBefore = new LevelAppearsBefore[]
    {
		LevelAppearsBefore.Boss1,
		LevelAppearsBefore.Boss3,
		LevelAppearsBefore.Boss5,
		LevelAppearsBefore.Boss7,
		LevelAppearsBefore.Boss8,
		LevelAppearsBefore.Boss9,
    };

	/*
	 *
	 * CalculateWhereLevelAppearsBefore
	 *
	*/

	public LevelAppearsBefore CalculateWhereLevelAppearsBefore(StaticVariables.ProgressionCurve gameProgression) {
        // The base slot comes from the stage's own entry before any random shift.
        LevelAppearsBefore whereLevelAppearsBefore = generatedLevelAppearsBefore[(int)gameProgression];

        switch (gameProgression) {
            case StaticVariables.ProgressionCurve.EarlyMidGame:
            case StaticVariables.ProgressionCurve.MidGame:
            case StaticVariables.ProgressionCurve.LateMidGame:
            case StaticVariables.ProgressionCurve.LateGame:
				// 0 to 99 with < 50 gives an even split. The decrement moves to the previous
				// LevelAppearsBefore enum value, not the previous array entry, so it relies on
				// that enum's order.
				int randomNumber = Random.Range(0,100);
				if (randomNumber < 50) {
					whereLevelAppearsBefore--;
				}
				break;
        }

        return whereLevelAppearsBefore;
    }

	/*
	 *
	 * CalculateEnemyAttackEveryAmount
	 *
	*/

    public int CalculateEnemyAttackEveryAmount(
		StaticVariables.ProgressionCurve gameProgression,
		StaticVariables.BossCurve bossProgression,
		StaticVariables.EnemyDifficulty enemyDifficulty) {

		// Index 0 selects the first row of each triple in localRandomBuffer, globalRandomBuffer
		// and pecentFactor.
		int bufferIndex = 0;

		float result = 0f;
		float minGlobalRandomRange = 0f;
		float maxGlobalRandomRange = 0f;
		float minLocalRandomRange = 0f;

		float maxLocalRandomRange = 0f;
		float minPercentRandomRange = 0f;
		float maxPercentRandomRange = 0f;
		float percent = 0f;
		float minPercent = 0f;

		float maxPercent = 0f;
		float randomPercent = 0f;
		float localRandomNumberGenerated = 0f;
		float globalRandomNumberGenerated = 0f;

		// A whole number from 0 to 99. It places the difficulty percent between the row's min and
		// max, and can never quite reach the max.
		randomPercent = Random.Range(0, 100);

		// The names do not match their roles. The local value is the first entry plus a float
		// Random.Range over the second and third entries. The float overload includes both ends.
		minLocalRandomRange = localRandomBuffer[(int)bossProgression, bufferIndex, 0];
		maxLocalRandomRange = localRandomBuffer[(int)bossProgression, bufferIndex, 1];
		minPercentRandomRange = localRandomBuffer[(int)bossProgression, bufferIndex, 2];
		// Boss status row 0, {7, -1, 1}, gives 6 to 8.
		localRandomNumberGenerated = minLocalRandomRange + Random.Range(maxLocalRandomRange, minPercentRandomRange);

		// The stage term works the same way. Stage row 0, {1, 0, 0}, gives exactly 1.
		minGlobalRandomRange = globalRandomBuffer[(int)gameProgression, bufferIndex, 0];
		maxGlobalRandomRange = globalRandomBuffer[(int)gameProgression, bufferIndex, 1];
		maxPercentRandomRange = globalRandomBuffer[(int)gameProgression, bufferIndex, 2];
		globalRandomNumberGenerated = minGlobalRandomRange + Random.Range(maxGlobalRandomRange, maxPercentRandomRange);

		minPercent = pecentFactor[(int)enemyDifficulty, bufferIndex, 0];
		maxPercent = pecentFactor[(int)enemyDifficulty, bufferIndex, 1];
		maxPercentRandomRange = pecentFactor[(int)enemyDifficulty, bufferIndex, 2];
		// The result is first entry + second entry + (third - second) * r / 100. For difficulty
		// row 0, {1.4, -5, 5}, with r = 50: 1.4 + (-5 + 10 * 0.5) = 1.4. The full range is -3.6 to
		// 5.3.
		percent = minPercent + ((maxPercent + (maxPercentRandomRange - maxPercent) * randomPercent * 0.01f));

		// Turns the percentage into a multiplier. A percent of 1.4 gives 1.014.
		float attckPercent = (100 + percent) * 0.01f;
		float randomTotal = localRandomNumberGenerated + globalRandomNumberGenerated;
		// Worked case: (7 + 1) * 1.014 = 8.112.
		float resultTemp = (randomTotal) * attckPercent;

		result = resultTemp;

		// Adding 0.5 before the int cast rounds to nearest for positive values, so 8.112 becomes
		// 8. The cast truncates toward zero, so negative totals round toward zero instead.
		return (int)(result + 0.5f);
	}

	/*
	 *
	 * CalculateSpawnBlocksEveryAmount
	 *
	 */

    public int CalculateSpawnBlocksEveryAmount(
        StaticVariables.ProgressionCurve gameProgression,
		StaticVariables.BossCurve bossProgression,
		StaticVariables.EnemyDifficulty enemyDifficulty) {

		// Same formula as the attack calculation, reading the second row of each triple.
		int bufferIndex = 1;

		float result = 0f;
		float minGlobalRandomRange = 0f;
		float maxGlobalRandomRange = 0f;
		float minLocalRandomRange = 0f;

		float maxLocalRandomRange = 0f;
		float minPercentRandomRange = 0f;
		float maxPercentRandomRange = 0f;
		float percent = 0f;
		float minPercent = 0f;

		float maxPercent = 0f;
		float randomPercent = 0f;
		float localRandomNumberGenerated = 0f;
		float globalRandomNumberGenerated = 0f;

		randomPercent = Random.Range(0, 100);

		minLocalRandomRange = localRandomBuffer[(int)bossProgression, bufferIndex, 0];
		maxLocalRandomRange = localRandomBuffer[(int)bossProgression, bufferIndex, 1];
		minPercentRandomRange = localRandomBuffer[(int)bossProgression, bufferIndex, 2];
		// Boss status row 0, {3, -1, 1}, gives 2 to 4. Stage row 0, {-1, 0, 0}, adds exactly -1,
		// so the total before the percent is 1 to 3.
		localRandomNumberGenerated = minLocalRandomRange + Random.Range(maxLocalRandomRange, minPercentRandomRange);

		minGlobalRandomRange = globalRandomBuffer[(int)gameProgression, bufferIndex, 0];
		maxGlobalRandomRange = globalRandomBuffer[(int)gameProgression, bufferIndex, 1];
		maxPercentRandomRange = globalRandomBuffer[(int)gameProgression, bufferIndex, 2];
		globalRandomNumberGenerated = minGlobalRandomRange + Random.Range(maxGlobalRandomRange, maxPercentRandomRange);

		minPercent = pecentFactor[(int)enemyDifficulty, bufferIndex, 0];
		maxPercent = pecentFactor[(int)enemyDifficulty, bufferIndex, 1];
		maxPercentRandomRange = pecentFactor[(int)enemyDifficulty, bufferIndex, 2];
		percent = minPercent + ((maxPercent + (maxPercentRandomRange - maxPercent) * randomPercent * 0.01f));

		float attckPercent = (100 + percent) * 0.01f;
		float randomTotal = localRandomNumberGenerated + globalRandomNumberGenerated;
		float resultTemp = (randomTotal) * attckPercent;

		result = resultTemp;

		// The rounded value can be 0 or negative when the stage term outweighs the boss-status
		// term. Nothing here clamps it.
		return (int)(result + 0.5f);
	}

	/*
	 *
	 * CalculateEnemyMaxHealth
	 *
	 */

    public float CalculateEnemyMaxHealth(
        StaticVariables.ProgressionCurve gameProgression,
		StaticVariables.BossCurve bossProgression,
		StaticVariables.EnemyDifficulty enemyDifficulty) {

		// Same formula as the attack calculation, reading the third row of each triple. Unlike the
		// other two, the result is not rounded.
		int bufferIndex = 2;

		float result = 0f;
		float minGlobalRandomRange = 0f;
		float maxGlobalRandomRange = 0f;
		float minLocalRandomRange = 0f;

		float maxLocalRandomRange = 0f;
		float minPercentRandomRange = 0f;
		float maxPercentRandomRange = 0f;
		float percent = 0f;
		float minPercent = 0f;

		float maxPercent = 0f;
		float randomPercent = 0f;
		float localRandomNumberGenerated = 0f;
		float globalRandomNumberGenerated = 0f;

		randomPercent = Random.Range(0, 100);

		minLocalRandomRange = localRandomBuffer[(int)bossProgression, bufferIndex, 0];
		maxLocalRandomRange = localRandomBuffer[(int)bossProgression, bufferIndex, 1];
		minPercentRandomRange = localRandomBuffer[(int)bossProgression, bufferIndex, 2];
		// Boss status row 0, {70, 0, 20}, gives 70 to 90. Stage row 0, {0, -10, 15}, gives -10 to
		// 15, so the total is 60 to 105 before the percent.
		localRandomNumberGenerated = minLocalRandomRange + Random.Range(maxLocalRandomRange, minPercentRandomRange);

		minGlobalRandomRange = globalRandomBuffer[(int)gameProgression, bufferIndex, 0];
		maxGlobalRandomRange = globalRandomBuffer[(int)gameProgression, bufferIndex, 1];
		maxPercentRandomRange = globalRandomBuffer[(int)gameProgression, bufferIndex, 2];
		globalRandomNumberGenerated = minGlobalRandomRange + Random.Range(maxGlobalRandomRange, maxPercentRandomRange);

		minPercent = pecentFactor[(int)enemyDifficulty, bufferIndex, 0];
		maxPercent = pecentFactor[(int)enemyDifficulty, bufferIndex, 1];
		maxPercentRandomRange = pecentFactor[(int)enemyDifficulty, bufferIndex, 2];
		// Difficulty row 0, {0.9, -5, 5}, with r = 50 gives 0.9. A total of 80 then becomes 80 *
		// 1.009 = 80.72.
		percent = minPercent + ((maxPercent + (maxPercentRandomRange - maxPercent) * randomPercent * 0.01f));

		float attckPercent = (100 + percent) * 0.01f;
		float randomTotal = localRandomNumberGenerated + globalRandomNumberGenerated;
		float resultTemp = (randomTotal) * attckPercent;

		result = resultTemp;

		// Returned as a float, so callers get fractional health unless they round it themselves.
		return result;
	}
}
