 /*
  * A ScriptableObject asset that keeps a list of custom level records ordered by the section they
  * appear before and by their placement within that section. Adding or editing a level bumps its
  * placement until no other level in the same section shares it, then sorts, renumbers the level
  * indicators, and returns the level's new index. It can also build one random level from
  * LevelGenerationConstants. In debug builds it logs a fixed 10 by 10 grid of generated levels
  * with balance metrics, only while a static flag is still false.
  */
 using System.Collections.Generic;
 using UnityEngine;
 
 [System.Serializable]
 
 public class LevelScriptableObject : ScriptableObject
 {
 
     /// <summary>
     /// Public field, so Unity serializes it with the asset; it is only in sorted order after one
     /// of the instance SortLevels overloads has run.
     /// </summary>
     public List<CustomLevelData> customLevelList;
     /// <summary>
     /// Private and not marked for serialization, so it is built by this initializer rather than
     /// saved with the asset; it supplies the prefab, name, audio and stat lookups.
     /// </summary>
     LevelGenerationConstants levelGenConstants = new LevelGenerationConstants();
 
     /// <summary>
     /// Static, so one flag is shared by every instance of this asset type for as long as static
     /// state lives.
     /// </summary>
     internal static bool printed100Levels = false;
 
     public void OnEnable()
     {
 
         // Debug.isDebugBuild is true in the Editor and in development builds, so release players
         // never build the log.
         if (Debug.isDebugBuild && printed100Levels == false)
         {
             // Set before printing so that any other instance's OnEnable sees the flag and skips
             // the log.
             printed100Levels = true;    // intended to print just this once
 
             Print100RandomlyGeneratedLevelToTheDebugLog();
 
         }
 
         Debug.Log("OnEnabled in LevelScriptableObject");
         // Gives a fresh asset an empty list so AddLevel, SortLevels and the other members can use
         // it without a null check.
         if (customLevelList == null)
         {
             customLevelList = new List<CustomLevelData>();
         }
     }
 
 
     public List<CustomLevelData> GetCustomLevelList()
     {
         // Sorts and renumbers in place, then returns the same list object, so callers see later
         // changes made through this asset.
         SortLevels();
         return customLevelList;
     }
     public int AddLevel(CustomLevelData customLevel)
     {
         // The new level is not in the list yet, so it cannot match itself here. Each clash moves
         // it one placement later: with placements 1, 2 and 3 taken in its section, a level asking
         // for 2 ends at 4.
         while (customLevelList.Exists(x => x.appearsBefore == customLevel.appearsBefore && x.placementWithinSection == customLevel.placementWithinSection))
         {
             Debug.Log("Adding one to the placement");
             customLevel.placementWithinSection++;
         }
         customLevelList.Add(customLevel);
 
         // Sorting runs after the add so the returned index reflects the level's sorted position,
         // not the end of the list.
         return SortLevels(customLevel);
 
     }
     public CustomLevelData GenerateLevel()
     {
         int levelNumber = 0;
         StaticVariables.EnemyDifficulty eDifficulty = StaticVariables.EnemyDifficulty.Easy;
         StaticVariables.BossCurve bossCurve = StaticVariables.BossCurve.JustBeatBoss;
         StaticVariables.ProgressionCurve progCurve = StaticVariables.ProgressionCurve.EarlyGame;
         EnemyPrefab enemyPrefab = EnemyPrefab.BigZombie;
         EnemyAudio enemyAudio = EnemyAudio.spiderBat;
         EnemyAttackType enemyAttackType = EnemyAttackType.ClearRandomSquare2;
         LevelAppearsBefore appearsBefore = LevelAppearsBefore.Boss1;
         string levelName = "Random Custom Level";
         string enemyName = "enemyName";
         string enemyFlavorText = "flvorText";
         string levelIndicator = "level";
         int enemyAttackEveryAmount = 0;
         int spawnBlocksEveryAmount = 0;
         float enemyMaxHealth = 0;
         bool enemyHasPowerups = false;
 
 
         // Random.Range with int arguments excludes its upper bound, so the NUMBER_ sentinel
         // values used as counts are never picked.
         eDifficulty = (StaticVariables.EnemyDifficulty)Random.Range(0, (int)StaticVariables.EnemyDifficulty.NUMBER_ENEMY_DIFFICULTY);
         bossCurve = (StaticVariables.BossCurve)Random.Range(0, (int)StaticVariables.BossCurve.NUMBER_BOSS_CURVES);
         progCurve = (StaticVariables.ProgressionCurve)Random.Range(0, (int)StaticVariables.ProgressionCurve.NUMBER_PROGRESSION_CURVES);
 
         // The prefab depends only on the two curves. Its int value then indexes the name/flavor
         // table, where column 0 is the name and column 1 the flavor text, and the
         // enemyScriptables array for audio, attack type and power-ups.
         enemyPrefab = levelGenConstants.CalculateEnemyPrefab(progCurve, bossCurve);
         enemyName = levelGenConstants.enemyNameFlavor[(int)enemyPrefab, 0];
         enemyFlavorText = levelGenConstants.enemyNameFlavor[(int)enemyPrefab, 1];
         enemyAudio = levelGenConstants.enemyScriptables[(int)enemyPrefab].audio;
         enemyAttackType = levelGenConstants.enemyScriptables[(int)enemyPrefab].attackType;
         enemyHasPowerups = levelGenConstants.enemyScriptables[(int)enemyPrefab].powerUps;
 
         // These three stats also take the difficulty, so two levels with the same curves and
         // prefab can still differ in pacing and health.
         enemyAttackEveryAmount = levelGenConstants.CalculateEnemyAttackEveryAmount(progCurve, bossCurve, eDifficulty);
         spawnBlocksEveryAmount = levelGenConstants.CalculateSpawnBlocksEveryAmount(progCurve, bossCurve, eDifficulty);
         enemyMaxHealth = levelGenConstants.CalculateEnemyMaxHealth(progCurve, bossCurve, eDifficulty);
         appearsBefore = levelGenConstants.CalculateWhereLevelAppearsBefore(progCurve);
         levelIndicator = "Level" + appearsBefore.ToString() + " TODO";
 
         // Packs the three enum values into one number. With cast values 2, 3 and 1 it gives 200 +
         // 30 + 2 = 232. Different combinations can produce the same number, for example
         // difficulty 5 against boss curve 1.
         levelNumber = ((int)appearsBefore * 100) + ((int)bossCurve * 10) + ((int)eDifficulty * 2);
 
 
         CustomLevelData cLevel = new CustomLevelData(levelName, enemyName, enemyFlavorText, enemyPrefab, spawnBlocksEveryAmount, enemyHasPowerups, enemyAudio, enemyAttackEveryAmount, enemyMaxHealth,
         enemyAttackType, eDifficulty, appearsBefore, levelNumber, true);
 
         return cLevel;
 
     }
 
     /// <summary>
     /// Builds levels from a fixed grid instead of random picks. The outer index chooses the
     /// progression curve and the inner index chooses the boss curve and difficulty. The results
     /// are only written to the log and never added to customLevelList.
     /// </summary>
     public void Print100RandomlyGeneratedLevelToTheDebugLog()
     {
         int levelNumber = 0;
         List<CustomLevelData> levelList = new List<CustomLevelData>();
         StaticVariables.EnemyDifficulty eDifficulty = StaticVariables.EnemyDifficulty.Easy;
         StaticVariables.BossCurve bossCurve = StaticVariables.BossCurve.JustBeatBoss;
         StaticVariables.ProgressionCurve progCurve = StaticVariables.ProgressionCurve.EarlyGame;
         EnemyPrefab enemyPrefab = EnemyPrefab.BigZombie;
         EnemyAudio enemyAudio = EnemyAudio.spiderBat;
         EnemyAttackType enemyAttackType = EnemyAttackType.ClearRandomSquare2;
         LevelAppearsBefore appearsBefore = LevelAppearsBefore.Boss1;
         string levelName = string.Empty;
         string enemyName = "enemyName";
         string enemyFlavorText = "flvorText";
         string levelIndicator = "level";
         int enemyAttackEveryAmount = 0;
         int spawnBlocksEveryAmount = 0;
         float enemyMaxHealth = 0;
         bool enemyHasPowerups = false;
         string levelsAsString = string.Empty;
         string lineEnding = string.Empty;
 
         // Ten rows: row 0 is EarlyGame, rows 1 to 8 step through the middle curves two at a time,
         // and row 9 is EndGame.
         for (int i = 0; i < 10; i++)
         {
             switch (i)
             {
                 case 0: progCurve = StaticVariables.ProgressionCurve.EarlyGame; break;
                 case 1: progCurve = StaticVariables.ProgressionCurve.EarlyMidGame; break;
                 case 2: progCurve = StaticVariables.ProgressionCurve.EarlyMidGame; break;
                 case 3: progCurve = StaticVariables.ProgressionCurve.MidGame; break;
                 case 4: progCurve = StaticVariables.ProgressionCurve.MidGame; break;
                 case 5: progCurve = StaticVariables.ProgressionCurve.LateMidGame; break;
                 case 6: progCurve = StaticVariables.ProgressionCurve.LateMidGame; break;
                 case 7: progCurve = StaticVariables.ProgressionCurve.LateGame; break;
                 case 8: progCurve = StaticVariables.ProgressionCurve.LateGame; break;
                 case 9: progCurve = StaticVariables.ProgressionCurve.EndGame; break;
             }
             for (int j = 0; j < 10; j++)
             {
 
                 // A 1-based running number across the grid: row 3, slot 4 gives 3 * 10 + 4 + 1 =
                 // 35.
                 int levelInd = i * 10 + (j) + 1;
                 levelName = "Level " + levelInd.ToString();
 
                 // Each row of ten repeats the same boss arc: just beat the boss, three levels
                 // toward the mini boss, the mini boss, then three levels toward the boss and the
                 // boss.
                 switch (j)
                 {
                     case 0: bossCurve = StaticVariables.BossCurve.JustBeatBoss; break;
                     case 1: bossCurve = StaticVariables.BossCurve.WorkingTowardsMiniBoss; break;
                     case 2: bossCurve = StaticVariables.BossCurve.WorkingTowardsMiniBoss; break;
                     case 3: bossCurve = StaticVariables.BossCurve.WorkingTowardsMiniBoss; break;
                     case 4: bossCurve = StaticVariables.BossCurve.MiniBoss; break;
                     case 5: bossCurve = StaticVariables.BossCurve.JustBeadMiniBoss; break;
                     case 6: bossCurve = StaticVariables.BossCurve.WorkingTowardsBoss; break;
                     case 7: bossCurve = StaticVariables.BossCurve.WorkingTowardsBoss; break;
                     case 8: bossCurve = StaticVariables.BossCurve.WorkingTowardsBoss; break;
                     case 9: bossCurve = StaticVariables.BossCurve.Boss; break;
                 }
                 // Difficulty climbs within each arc and drops back to Easy right after the mini
                 // boss at slot 5.
                 switch (j)
                 {
                     case 0: eDifficulty = StaticVariables.EnemyDifficulty.Easy; break;
                     case 1: eDifficulty = StaticVariables.EnemyDifficulty.Easy; break;
                     case 2: eDifficulty = StaticVariables.EnemyDifficulty.Easy; break;
                     case 3: eDifficulty = StaticVariables.EnemyDifficulty.Medium; break;
                     case 4: eDifficulty = StaticVariables.EnemyDifficulty.Medium; break;
                     case 5: eDifficulty = StaticVariables.EnemyDifficulty.Easy; break;
                     case 6: eDifficulty = StaticVariables.EnemyDifficulty.Medium; break;
                     case 7: eDifficulty = StaticVariables.EnemyDifficulty.Medium; break;
                     case 8: eDifficulty = StaticVariables.EnemyDifficulty.Hard; break;
                     case 9: eDifficulty = StaticVariables.EnemyDifficulty.Hard; break;
                 }
 
                 enemyPrefab = levelGenConstants.CalculateEnemyPrefab(progCurve, bossCurve);
                 enemyName = levelGenConstants.enemyNameFlavor[(int)enemyPrefab, 0];
                 enemyFlavorText = levelGenConstants.enemyNameFlavor[(int)enemyPrefab, 1];
                 enemyAudio = levelGenConstants.enemyScriptables[(int)enemyPrefab].audio;
                 enemyAttackType = levelGenConstants.enemyScriptables[(int)enemyPrefab].attackType;
                 enemyHasPowerups = levelGenConstants.enemyScriptables[(int)enemyPrefab].powerUps;
 
                 enemyAttackEveryAmount = levelGenConstants.CalculateEnemyAttackEveryAmount(progCurve, bossCurve, eDifficulty);
                 spawnBlocksEveryAmount = levelGenConstants.CalculateSpawnBlocksEveryAmount(progCurve, bossCurve, eDifficulty);
                 enemyMaxHealth = levelGenConstants.CalculateEnemyMaxHealth(progCurve, bossCurve, eDifficulty);
                 appearsBefore = levelGenConstants.CalculateWhereLevelAppearsBefore(progCurve);
                 levelIndicator = "Level" + appearsBefore.ToString() + " TODO";
                 levelNumber = ((int)appearsBefore * 100) + ((int)bossCurve * 10) + ((int)eDifficulty * 2);
 
                 CustomLevelData cLevel = new CustomLevelData(levelName, enemyName, enemyFlavorText, enemyPrefab, spawnBlocksEveryAmount, enemyHasPowerups, enemyAudio, enemyAttackEveryAmount, enemyMaxHealth,
             enemyAttackType, eDifficulty, appearsBefore, levelNumber, false);
 
                 // Each record starts on a new line. Because comma is empty, the commas at the
                 // front of each field's literal are the only separators, which makes each record
                 // one comma-separated row.
                 lineEnding = "\n";
                 string comma = string.Empty;
 
                 levelsAsString += lineEnding + levelInd + (comma);
                 levelsAsString += ",Boss Progression:" + bossCurve + (comma);
                 levelsAsString += ",Game Progression:" + progCurve + (comma);
                 levelsAsString += ",LevelName:" + levelName + (comma);
                 levelsAsString += ",EnemyName:" + enemyName + (comma);
                 levelsAsString += ",EnemyFlavorTest:" + enemyFlavorText + (comma);
                 levelsAsString += ",Enemy Prefab:" + enemyPrefab + (comma);
                 levelsAsString += ",SpawnBlocksEvery:" + spawnBlocksEveryAmount + (comma);
                 levelsAsString += ",Enemy Attack Every:" + enemyAttackEveryAmount + (comma);
                 levelsAsString += ",Enemy Max Health:" + enemyMaxHealth + (comma);
                 levelsAsString += ",Enemy AttackType:" + enemyAttackType + (comma);
                 levelsAsString += ",Enemy Difficulty:" + eDifficulty + (comma);
                 // The section printed here comes from the row number (Boss1 to Boss10), not from
                 // the computed appearsBefore value.
                 levelsAsString += ",LevelAppears B4:Boss" + (i + 1).ToString() + (comma);
                 levelsAsString += ",Place In Section:" + levelInd + (comma);
                 levelsAsString += ",Is Level Unlocked:false" + (comma);
 
                 #region Level Balance Metrics
 
                 // Divides max health by a fixed damage figure per match band. For 60 health the
                 // seven results are 20, 15, 10, 7.5, about 6.67, 5 and 4.
                 float aveMatchesNeededToKillLowband = enemyMaxHealth / 3;
                 float aveMatchesNeededToKillLowandMiddle = enemyMaxHealth / 4;
                 float aveMatchesNeededToKillMiddle = enemyMaxHealth / 6;
                 float aveMatchesNeededToKillMiddleAndHighBand = enemyMaxHealth / 8;
                 float aveMatchesNeededToKillHighband = enemyMaxHealth / 9;
                 float aveMatchesNeededToKillHighAndVeryHighBands = enemyMaxHealth / 12;
                 float aveMatchesNeededToKillTopBands = enemyMaxHealth / 15;
 
 
                 float refillsScoreMult = 0.3f;
                 float midScoreMult = 0.25f;
                 float cornersScoreMult = 0.15f;
                 float highBandScoreMult = 0.1f;
                 float veryHightBandScoreMult = 0.1f;
                 float attackReduceStrengthMult = 0.5f;
                 float healthReduceStrengthMult = 0.5f;
 
                 // Weights each band's match count. The weights add up to 1.9, so the total leans
                 // toward the slower, low-damage bands.
                 float refillsScore = refillsScoreMult * aveMatchesNeededToKillLowband;
                 float midBandsScore = midScoreMult * aveMatchesNeededToKillLowandMiddle;
                 float cornersScore = cornersScoreMult * aveMatchesNeededToKillMiddle;
                 float highBandsScore = highBandScoreMult * aveMatchesNeededToKillMiddleAndHighBand;
                 float veryHighBandsScore = veryHightBandScoreMult * aveMatchesNeededToKillHighband;
                 float attackReduceStrengthScore = healthReduceStrengthMult * aveMatchesNeededToKillHighAndVeryHighBands;
                 float healthReduceStrengthScore = attackReduceStrengthMult * aveMatchesNeededToKillTopBands;
 
 
                 float addUpTheRefillAttack = 1.3f;
                 // For 60 health the weighted sum is 6 + 3.75 + 1.5 + 0.75 + 0.667 + 2.5 + 2 =
                 // about 17.17, and dividing by 1.3 gives about 13.2 matches.
                 float totalMatchesToWin = (refillsScore + midBandsScore + cornersScore + highBandsScore + veryHighBandsScore + attackReduceStrengthScore + healthReduceStrengthScore) / (addUpTheRefillAttack);
 
                 float avoidFullAttackPerLevel = 1.2f;
                 float matchesToWinPerEnemyAttack = 3;
                 // Float division: with attack every 5 and 13.2 total matches this gives 2.64. A
                 // zero amount gives Infinity, or NaN when the total is also zero, and that value
                 // is what gets logged.
                 float maxAtackPerLevel = totalMatchesToWin / enemyAttackEveryAmount;
                 float minAtackPerLevel = (totalMatchesToWin * avoidFullAttackPerLevel) / enemyAttackEveryAmount;
                 float minRefillsPerLevel = totalMatchesToWin / spawnBlocksEveryAmount;
                 float maxRefillsPerLevel = (totalMatchesToWin * avoidFullAttackPerLevel) / spawnBlocksEveryAmount;
                 float aveAttackPerLevel = (maxAtackPerLevel + minAtackPerLevel) * 0.5f;
                 float aveRefillsPerLevel = (minRefillsPerLevel + maxRefillsPerLevel) * 0.5f;
                 // Both averages carry the same factor of 1.1 times the total, so the ratio
                 // reduces to spawnBlocksEveryAmount divided by enemyAttackEveryAmount: spawn
                 // every 8 against attack every 5 gives 1.6, whatever the enemy's health.
                 float gameDifficulty = aveAttackPerLevel / aveRefillsPerLevel;
 
                 // Scales the total match count by 3: 13.2 matches gives about 39.6, which is
                 // logged as seconds.
                 float maxTimeBetweenBattlles = totalMatchesToWin * matchesToWinPerEnemyAttack;
 
 
                 levelsAsString += ",TotalMatchesToWin:" + totalMatchesToWin + (comma);
                 levelsAsString += ",MaxAtttacksPerLv:" + maxAtackPerLevel + (comma);
                 levelsAsString += ",MinAtttacksPerLv:" + minAtackPerLevel + (comma);
                 levelsAsString += ",MinRefillsPerLv:" + minRefillsPerLevel + (comma);
                 levelsAsString += ",MaxRefillsPerLv:" + maxRefillsPerLevel + (comma);
                 levelsAsString += ",AveAtttacksPerLv.:" + aveAttackPerLevel + (comma);
                 levelsAsString += ",AveRefillsPerLv:" + aveRefillsPerLevel + (comma);
                 levelsAsString += ",DifficultyCurve:" + gameDifficulty + (comma);
                 levelsAsString += ",TimePerLevel (sec.):" + maxTimeBetweenBattlles + (comma);
 
                 #endregion
 
             }
         }
         // Everything is collected into one string so the whole grid appears as a single log entry
         // after this notice.
         Debug.Log("100 Levels in the LOG are only generated in Developer Builds\nNow they are only Printed, instead of added.");
         Debug.Log("100 LEVELS\n" + levelsAsString);
     }
 
     /// <summary>
     /// Used for a level already in the list whose section or placement was edited. It excludes the
     /// level itself from the clash check, because otherwise it would always find itself and bump
     /// its placement forever. Like AddLevel, it returns the index after sorting.
     /// </summary>
     public int VerifyChangedData(CustomLevelData customLevel)
     {
         while (customLevelList.Exists(x => x.appearsBefore == customLevel.appearsBefore && x.placementWithinSection == customLevel.placementWithinSection
                                            && x != customLevel))
         {
             Debug.Log("Adding one to the placement");
             customLevel.placementWithinSection++;
         }
         return SortLevels(customLevel);
     }
     public void SortLevels()
     {
         // Orders by the int value of appearsBefore, then by placementWithinSection. List.Sort is
         // not stable, so two levels with equal keys may swap places from one sort to the next.
         customLevelList.Sort((x, y) =>
         {
             // Compare by appearsBefore first
             if ((int)x.appearsBefore < (int)y.appearsBefore)
                 return -1;
             else if ((int)x.appearsBefore > (int)y.appearsBefore)
                 return 1;
 
             // If the appearsBefore values are the same, compare by placementWithinSection
             if (x.placementWithinSection < y.placementWithinSection)
                 return -1;
             else if (x.placementWithinSection > y.placementWithinSection)
                 return 1;
             return 0;
         });
 
         // Numbers each level by its 1-based position in its section, restarting at 1 whenever
         // appearsBefore changes. For sections Boss1, Boss1, Boss2 the indicators are 1, 2, 1.
         // Gaps in placement do not matter: placements 1 and 4 become indicators 1 and 2.
         int section = 1;
         for (int i = 0; i < customLevelList.Count; i++)
         {
             // The first entry has no predecessor to compare against, so it keeps the starting
             // value of 1.
             if (i > 0)
             {
                 if (customLevelList[i].appearsBefore != customLevelList[i - 1].appearsBefore)
                 {
                     section = 1;
                 }
                 customLevelList[i].SetLevelIndicator(section);
             }
             else
             {
                 customLevelList[i].SetLevelIndicator(section);
 
             }
             // Incremented after every entry, so the next level in the same section gets the next
             // number.
             section++;
         }
 
     }
     /// <summary>
     /// IndexOf returns -1 if the given level is not in the list, for example after RemoveLevel.
     /// </summary>
     public int SortLevels(CustomLevelData selectedCustomLevel)
     {
         SortLevels();
 
         return customLevelList.IndexOf(selectedCustomLevel);
     }
     public void RemoveLevel(CustomLevelData customLevel)
     {
         // Removal neither sorts nor renumbers, so the remaining indicators keep their old values
         // until the next sort.
         customLevelList.Remove(customLevel);
     }
     public string[] GetLevelNamesAsStringArray()
     {
         // Names follow the current list order without sorting first, so they line up with indices
         // only as of the last sort.
         string[] customLevelNames = new string[customLevelList.Count];
 
         for (int i = 0; i < customLevelNames.Length; i++)
         {
             customLevelNames[i] = customLevelList[i].ToString();
         }
         return customLevelNames;
     }

    /// <summary>
    /// Sorts a caller's list in place with the same ordering as the instance version, but it sets
    /// no level indicators.
    /// </summary>
    public static void SortLevels(ref List<CustomLevelData> customLevels)
    {
        customLevels.Sort((x, y) =>
        {
            // Compare by appearsBefore first
            if ((int)x.appearsBefore < (int)y.appearsBefore)
                return -1;
            else if ((int)x.appearsBefore > (int)y.appearsBefore)
                return 1;

            // If the appearsBefore values are the same, compare by placementWithinSection
            if (x.placementWithinSection < y.placementWithinSection)
                return -1;
            else if (x.placementWithinSection > y.placementWithinSection)
                return 1;
            return 0;
        });
    }
 }
