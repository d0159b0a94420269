/*
 * Checks the custom levels loaded from the CustomLevels asset: where they appear in level
 * selection relative to the story bosses, which are locked, how winning one unlocks the next and
 * saves the unlock to PlayerData.bin, and how LevelScriptableObject sorts, places and generates
 * levels. Play.Start("Boot", Player.DataPath) boots a second time on the same data folder, so
 * whatever the second game shows must have come from the saved file.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class CustomLevelTests
{
	[Fact]
	public void CustomLevelsFollowTheirBossLockedAsTheRulesSayAndOneStartsItsBattle ()
	{
		var game = Play.Start ();
		string shown = game.Run ("click startButton", "click playButton");
		// Custom levels are listed before the story boss they come ahead of; only the first in the
		// chain starts unlocked.
		Assert.Contains ("[Level 0-10]\n  [Level 1-1]\n  [Level 1-2] locked\n  [Level 1-10] locked\n  [Level 2-1] locked\n  [Level 2-10] locked", shown);
		string battle = game.Run ("press Level 1-1");
		Assert.Contains ("EnemyTitle: GRAVE DIGGER", battle);
		// The custom level brings its own enemy name, 60 health and an attack every 4 turns.
		Assert.Contains ("enemy BigZombie(Clone): health 60/60, attacks in 4", battle);
	}

	[Fact]
	public void WinningACustomLevelUnlocksTheNextInItsChainAndTheUnlockIsSaved ()
	{
		var game = Play.Start ();
		game.Run ("click startButton", "click playButton", "press Level 1-1");
		EnemyBehavior enemy = GameObject.FindGameObjectWithTag ("Enemy").GetComponent<EnemyBehavior> ();
		// 60 is the enemy's full health, so this single call kills it.
		enemy.StartCoroutine (enemy.TakeDamage (60));
		Assert.Contains ("Window winScreen", game.Run ("wait 15"));
		Assert.True (File.Exists (Path.Combine (Player.DataPath, "PlayerData.bin")));
		// A fresh boot on the same folder must read the saved unlock, so Level 1-2 is now listed
		// without "locked".
		var again = Play.Start ("Boot", Player.DataPath);
		Assert.Contains ("[Level 1-2]\n", again.Run ("click startButton", "click playButton"));
		// The last of the chain unlocks the story level after it.
		again.Run ("press Level 1-2");
		enemy = GameObject.FindGameObjectWithTag ("Enemy").GetComponent<EnemyBehavior> ();
		// 70 is given as enough to kill Level 1-2's enemy; winning the last of the chain unlocks
		// story level 1.
		enemy.StartCoroutine (enemy.TakeDamage (70));
		again.Run ("wait 15");
		Assert.True (StaticVariables.levelsUnlocked [1]);
	}

	[Fact]
	public void TheLevelGeneratorPrintsItsHundredLevelsInADebugBuild ()
	{
		var game = Play.Start ();
		// In a debug build the generator logs one entry starting "100 LEVELS" whose last row
		// begins with 100.
		Assert.Contains (game.Log, l => l.StartsWith ("100 LEVELS") && l.Contains ("\n100,Boss Progression:Boss"));
	}

	/// <summary>The custom levels asset, loaded as the game loads it.</summary>
	static LevelScriptableObject Asset ()
	{
		// Booting first lets the asset be loaded the way the running game loads it; the game
		// object itself is not needed.
		Play.Start ();
		return Resources.Load<LevelScriptableObject> ("CustomLevels/CustomLevels");
	}

	[Fact]
	public void LevelsSortBySectionThenPlacementAndEachSectionIsNumberedFromOne ()
	{
		LevelScriptableObject asset = Asset ();
		// Reversing the stored list shows that GetCustomLevelList sorts rather than keeping the
		// stored order: two levels of section 1, then one of section 2, each section numbered from
		// 1.
		asset.customLevelList.Reverse ();
		List<CustomLevelData> sorted = asset.GetCustomLevelList ();
		Assert.Equal (new[] { "Graveyard Shift", "Night Flight", "Tidal Pool" }, sorted.Select (l => l.levelName));
		Assert.Equal (new[] { "Level 1-1", "Level 1-2", "Level 2-1" }, sorted.Select (l => l.GetLevelIndicator ()));
	}

	[Fact]
	public void AnAddedOrEditedLevelMovesPastTheTakenPlacesOfItsSectionAndGetsItsSortedIndex ()
	{
		LevelScriptableObject asset = Asset ();
		List<CustomLevelData> levels = asset.GetCustomLevelList ();
		// The new level asks for place 1 before Boss1, where places 1 and 2 are taken, so it moves
		// to 3 and lands at sorted index 2.
		CustomLevelData added = asset.GenerateLevel ();
		added.appearsBefore = LevelAppearsBefore.Boss1;
		added.placementWithinSection = 1;
		Assert.Equal (2, asset.AddLevel (added));
		Assert.Equal (3, added.placementWithinSection);
		Assert.Equal ("Level 1-3", added.GetLevelIndicator ());
		CustomLevelData tidal = levels.Single (l => l.levelName == "Tidal Pool");
		tidal.appearsBefore = LevelAppearsBefore.Boss1;
		tidal.placementWithinSection = 2;
		// Tidal Pool, moved into Boss1 at place 2, passes the taken places 2 and 3, gets 4 and
		// sorted index 3.
		Assert.Equal (3, asset.VerifyChangedData (tidal));
		Assert.Equal (4, tidal.placementWithinSection);
		// A level does not clash with itself.
		CustomLevelData first = levels.Single (l => l.levelName == "Graveyard Shift");
		Assert.Equal (0, asset.VerifyChangedData (first));
		Assert.Equal (1, first.placementWithinSection);
	}

	[Fact]
	public void AGeneratedLevelTakesItsEnemyFromTheConstantsTablesAndItsPlaceFromItsSection ()
	{
		LevelScriptableObject asset = Asset ();
		var constants = new LevelGenerationConstants ();
		// Twenty levels are generated so that more than one pick is checked; the enemy's index
		// chooses its row in both constants tables.
		for (int i = 0; i < 20; i++) {
			CustomLevelData level = asset.GenerateLevel ();
			int enemy = (int)level.enemyPrefab;
			Assert.Equal (constants.enemyNameFlavor [enemy, 0], level.enemyName);
			Assert.Equal (constants.enemyNameFlavor [enemy, 1], level.enemyFlavorText);
			Assert.Equal (constants.enemyScriptables [enemy].audio, level.enemyAudio);
			Assert.Equal (constants.enemyScriptables [enemy].attackType, level.enemyAttack);
			Assert.Equal (constants.enemyScriptables [enemy].powerUps, level.hasPowerUpSpawns);
			// Placement encodes the section in its hundreds: a level before Boss1 gets a placement
			// from 100 to 199.
			Assert.Equal ((int)level.appearsBefore, level.placementWithinSection / 100);
			Assert.True (level.shouldLevelBeUnlocked && level.attacksEvery > 0 && level.maxHealth > 0);
		}
	}
}
