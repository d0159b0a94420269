/*
 * Plays the tutorial level as a new player would, reaching it from level selection, tapping at a
 * point left of the board to move past each message and swiping only where the lesson allows.
 * Swipe filters Battle.Swipes through the block's canBeSelected and the two SwipeEvent restriction
 * flags, so each swipe sent is one the lesson accepts. The tests check the lesson's messages, the
 * win window, the analytics written to mixpanel.log, the lesson's continuation in the journal,
 * leaving by the pause menu, and that the first step refuses every other swipe.
 */
using System.Collections.Generic;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;
using static Battle;

public class TutorialTests
{
	/// <summary>A swipe the lesson lets through: one that makes a match where one can be made.</summary>
	static string Swipe ()
	{
		// A direction passes a restriction only when that flag is off or the direction is the one
		// it names; FirstOrDefault gives null when no swipe passes, and the caller then only taps.
		return Swipes ((block, dir) => block.canBeSelected
			&& (!SwipeEvent.swipeRightRestriction || dir == "right") && (!SwipeEvent.swipeDownRestriction || dir == "down")).FirstOrDefault ();
	}

	/// <summary>A new player's first start, then the tutorial from level selection.</summary>
	static Game StartTutorial ()
	{
		var game = Play.Start ();
		game.Run ("click startButton", "click playButton", "press Level 0-10");
		return game;
	}

	/// <summary>Plays the lesson as a new player would: a click on each message, a swipe where it asks for one.</summary>
	static string PlayToTheWin (Game game)
	{
		var shown = new System.Text.StringBuilder ();
		// The loop ends once any window is drawn or after 200 steps, so a lesson that gets stuck
		// fails the assertions instead of hanging.
		for (int step = 0; step < 200 && !GUI.drawn.Any (c => c.kind == "Window"); step++) {
			shown.Append (game.Run ("tap -3 0", "wait 1"));
			string move = Swipe ();
			if (move != null) shown.Append (game.Run (move, "wait 3"));
		}
		return shown.ToString ();
	}

	[Fact]
	public void TheLessonPlaysThroughToItsWinAndTheFirstWinWindow ()
	{
		var game = StartTutorial ();
		string shown = PlayToTheWin (game);
		Assert.Contains ("Text: Try matching 3 blocks of the same color.", shown);
		Assert.Contains ("Text: Try swiping that block to the right.", shown);
		Assert.Contains ("Window winScreen", shown);
		Assert.Contains ("\"event\":\"Tutorial complete\"", System.IO.File.ReadAllText (System.IO.Path.Combine (Player.DataPath, "mixpanel.log")));
		// The last Gameplay analytics event must count the swaps and the swap matches made during
		// the lesson.
		var gameplay = AnalyticsTests.Last ("Gameplay");
		Assert.True ((int)gameplay ["totalSwaps"] > 0);
		Assert.True ((int)gameplay ["totalSwapMatch"] > 0);
	}

	[Fact]
	public void AfterTheWinCollectionOpensTheJournalWhereTheLessonGoesOn ()
	{
		var game = StartTutorial ();
		PlayToTheWin (game);
		string shown = game.Run ("wait 3", "click collectionButtonTutorial");
		// Six taps move through the journal's lesson messages.
		for (int i = 0; i < 6; i++) shown += game.Run ("tap 10 10", "wait 1");
		Assert.Contains ("scene: LimbJournalScreen", shown);
		Assert.Contains ("Text: Here's the blueprint to my friend.", shown);
		Assert.Contains ("Text: These are combos you can make.", shown);
		Assert.Contains ("Text: Let's go get more parts back!", shown);
	}

	[Fact]
	public void LeavingTheLessonByThePauseMenuGoesToTheStartScreen ()
	{
		var game = StartTutorial ();
		// The lesson is paused and left through the pause menu, which must log both Paused
		// Tutorial and Quit Tutorial.
		game.Run ("tap -3 0", "wait 1", "tap -3 0", "pause");
		Assert.Contains ("scene: StartScreen", game.Run ("press Pause_Icon", "click menuButton"));
		string recorded = System.IO.File.ReadAllText (System.IO.Path.Combine (Player.DataPath, "mixpanel.log"));
		Assert.Contains ("\"event\":\"Paused Tutorial\"", recorded);
		Assert.Contains ("\"event\":\"Quit Tutorial\"", recorded);
	}

	[Fact]
	public void TheFirstStepLetsThroughOnlyTheBlockAndDirectionItNames ()
	{
		var game = StartTutorial ();
		string shown = "";
		// Taps continue, up to 20 times, until the swiping instruction appears.
		for (int i = 0; i < 20 && !shown.Contains ("Move blocks around by swiping them."); i++) shown += game.Run ("tap -3 0", "wait 1");
		game.Run ("wait 3");
		string board = Host.Game.BoardText ();
		// Two swipes other than the named one must leave the board text exactly as it was.
		game.Run ("swipe 3 3 right", "wait 1", "swipe 0 5 down", "wait 1");
		Assert.Equal (board, Host.Game.BoardText ());
		// Only the named swipe, block (0, 5) to the right, changes the board and moves the lesson
		// on.
		Assert.Contains ("Text: Try matching 3 blocks of the same color.", game.Run ("swipe 0 5 right", "wait 2"));
		Assert.NotEqual (board, Host.Game.BoardText ());
		Assert.DoesNotContain (game.Log, line => line.StartsWith ("Exception:"));
	}
}
