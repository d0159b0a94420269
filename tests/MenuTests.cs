using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void BootPlaysMenuMusicUnlocksWithUAndStartGoesToTheStartScreen ()
	{
		var game = Play.Start ();
		Assert.Contains ("sound BGMPlayer: menuBGM", game.TakeOutput ());
		Assert.False (StaticVariables.levelsUnlocked [1]);
		string shown = game.Run ("key U", "click startButton");
		Assert.All (StaticVariables.levelsUnlocked, Assert.True);
		Assert.Contains ("scene: StartScreen", shown);
	}

	[Fact]
	public void LevelSelectionShowsTheTutorialUnlockedAndTheRestLocked ()
	{
		var game = Play.Start ();
		string shown = game.Run ("click startButton", "click playButton");
		Assert.Contains ("[Level 0-10]\n", shown);
		Assert.Contains ("[Level 1-10] locked", shown);
		Assert.Contains ("[Level 2-10] locked", shown);
		Assert.Contains ("[Level 9-10] locked", shown);
	}
}
