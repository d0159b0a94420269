/*
 * Drives the menus from boot: start screen, level selection, limb journal, settings, credits,
 * share and the dummy level, plus the end-of-game credits reached by beating the boss. Most tests
 * boot with Play.Start, send click and press commands, and look for "scene:" lines and drawn
 * controls in the returned output; the settings test boots a second time on the same data folder
 * to show that saved values are read back.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void BootPlaysMenuMusicUnlocksWithUAndStartGoesToTheStartScreen ()
	{
		var game = Play.Start ();
		// TakeOutput returns what boot has written so far, including the menu music starting.
		Assert.Contains ("sound BGMPlayer: menuBGM", game.TakeOutput ());
		Assert.False (StaticVariables.levelsUnlocked [1]);
		// Key U unlocks every level before start is clicked.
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
		// The assertions after this line still search the earlier level-selection output held in
		// shown.
		Assert.Contains ("scene: LimbJournalScreen", game.Run ("click collectionButton"));
		Assert.Contains ("[Level 2-10] locked", shown);
		Assert.Contains ("[Level 9-10] locked", shown);
	}

	[Fact]
	public void TheStartScreenOpensEachOfItsScreensAndEachComesBack ()
	{
		var game = Play.Start ();
		game.Run ("click startButton");
		Assert.Contains ("scene: LevelSelectionScreen", game.Run ("click playButton"));
		Assert.Contains ("scene: StartScreen", game.Run ("click menuButton"));
		Assert.Contains ("scene: LimbJournalScreen", game.Run ("click collectionButton"));
		Assert.Contains ("scene: StartScreen", game.Run ("click menuButton"));
		Assert.Contains ("scene: SettingsScreen", game.Run ("click settingsButton"));
		Assert.Contains ("scene: StartScreen", game.Run ("click menuButton"));
		string credits = game.Run ("click creditsButton");
		Assert.Contains ("scene: CreditsScreen", credits);
		Assert.Contains ("Name: The Team", credits);
		Assert.Contains ("QA Right: QA Tester Two", credits);
		Assert.Contains ("Background shows backgroundTexture", credits);
		Assert.Contains ("scene: StartScreen", game.Run ("click backButton"));
	}

	[Fact]
	public void BeatingTheBossLeadsToTheEndGameCredits ()
	{
		// Level 9 is the boss level; Battle.Win returns the output of the win, whose window
		// carries a credits button.
		var game = Battle.StartLevel (9, out _);
		Assert.Contains ("Button creditsButton", Battle.Win (game));
		Assert.Contains ("scene: CreditsScreen", game.Run ("click creditsButton"));
		// After beating the boss the credits show the won background rather than the usual one.
		Assert.Contains ("Background shows wonBackgroundTextures0", game.Run ("wait 5"));
	}

	[Fact]
	public void TheJournalListsTheUnlockedCombosAndOpensACombosDetail ()
	{
		var game = Play.Start ();
		string shown = game.Run ("click startButton", "click collectionButton");
		// Before any level is won the journal lists combos but does not draw limb slot 8.
		Assert.Contains ("Label textfield \"Body Shop\"", shown);
		Assert.DoesNotContain ("Texture \"limbCollectionTextures8\"", shown);
		// Clicking a combo's text box opens a detail window with its damage modifier, and
		// closeButton closes every window.
		string detail = game.Run ("click comboTextBox 2");
		Assert.Contains ("Window window", detail);
		Assert.Contains ("Damage Modifier: x", detail);
		game.Run ("click closeButton");
		Assert.DoesNotContain (GUI.drawn, c => c.kind == "Window");
		// A won level's limb is drawn there: Level 1's is slot 8.
		var won = Battle.StartLevel (1, out _);
		Battle.Win (won);
		Assert.Contains ("Texture \"limbCollectionTextures8\"", won.Run ("click collectionButton"));
	}

	[Fact]
	public void SettingsMuteAndVolumeAreKeptAcrossARestart ()
	{
		var game = Play.Start ();
		// Slider 1 sets the effects volume and slider 2 the music volume, as the values read back
		// after the reboot show.
		game.Run ("click startButton", "click settingsButton", "click soundButton", "slider 1 0.3", "slider 2 0.1", "click menuButton");
		Assert.True (GameObject.FindGameObjectWithTag ("FXPlayer").GetComponent<AudioSource> ().mute);
		game.Run ("click settingsButton", "press MuteMusicButton");
		Assert.True (GameObject.FindGameObjectWithTag ("BGMPlayer").GetComponent<AudioSource> ().mute);
		// Both statics are overwritten with 1, so the reboot can only bring back 0.3 and 0.1 by
		// reading the saved settings.
		SoundManager.volumeFX = SoundManager.volumeBGM = 1;
		Play.Start ("Boot", Player.DataPath);
		Assert.Equal (0.3f, SoundManager.volumeFX, 3);
		Assert.Equal (0.1f, SoundManager.volumeBGM, 3);
	}

	[Fact]
	public void ShareOpensTheTweetAddress ()
	{
		var game = Play.Start ();
		var printed = new System.IO.StringWriter ();
		System.IO.TextWriter console = System.Console.Out;
		// The share address is printed to the console, so Console.Out is captured here and
		// restored in finally even if Run throws.
		System.Console.SetOut (printed);
		try {
			game.Run ("press Share");
		} finally {
			System.Console.SetOut (console);
		}
		Assert.Equal ("open URL http://twitter.com/intent/tweet?text=%23LimbsGame%20I%20am%20playing%20Limbs%21&lang=en", printed.ToString ().Trim ());
	}

	[Fact]
	public void TheDummyLevelShowsItsNoticeAndGoesBackToLevelSelection ()
	{
		// Play.Start can boot a named scene directly instead of the usual boot scene.
		var game = Play.Start ("DummyLevel");
		string shown = game.TakeOutput ();
		Assert.Contains ("Box box \"This is a Dummy Level Please go back to Level Select\"", shown);
		Assert.Contains ("Button levelButton", shown);
		Assert.Contains ("scene: LevelSelectionScreen", game.Run ("click levelButton"));
	}
}
