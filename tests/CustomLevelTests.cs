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
		Assert.Contains ("[Level 0-10]\n  [Level 1-1]\n  [Level 1-2] locked\n  [Level 1-10] locked\n  [Level 2-1] locked\n  [Level 2-10] locked", shown);
		string battle = game.Run ("press Level 1-1");
		Assert.Contains ("EnemyTitle: GRAVE DIGGER", battle);
		Assert.Contains ("enemy BigZombie(Clone): health 60/60, attacks in 4", battle);
	}

	[Fact]
	public void WinningACustomLevelUnlocksTheNextInItsChainAndTheUnlockIsSaved ()
	{
		var game = Play.Start ();
		game.Run ("click startButton", "click playButton", "press Level 1-1");
		EnemyBehavior enemy = GameObject.FindGameObjectWithTag ("Enemy").GetComponent<EnemyBehavior> ();
		enemy.StartCoroutine (enemy.TakeDamage (60));
		Assert.Contains ("Window winScreen", game.Run ("wait 15"));
		Assert.True (File.Exists (Path.Combine (Player.DataPath, "PlayerData.bin")));
		var again = Play.Start ("Boot", Player.DataPath);
		Assert.Contains ("[Level 1-2]\n", again.Run ("click startButton", "click playButton"));
	}

	[Fact]
	public void TheLevelGeneratorPrintsItsHundredLevelsInADebugBuild ()
	{
		var game = Play.Start ();
		Assert.Contains (game.Log, l => l.StartsWith ("100 LEVELS") && l.Contains ("\n100,Boss Progression:Boss"));
	}
}
