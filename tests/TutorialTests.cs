using System.Collections.Generic;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

public class TutorialTests
{
	static BoardBehavior Board { get { return GameObject.FindGameObjectWithTag ("GameController").GetComponent<BoardBehavior> (); } }

	static bool Matches (TopLevelBlock[,] b)
	{
		bool Same (TopLevelBlock p, TopLevelBlock q) { return p != null && q != null && p.col == q.col; }
		for (int x = 0; x < 6; x++)
			for (int y = 0; y < 6; y++)
				if ((x < 4 && Same (b [x, y], b [x + 1, y]) && Same (b [x, y], b [x + 2, y])) || (y < 4 && Same (b [x, y], b [x, y + 1]) && Same (b [x, y], b [x, y + 2])))
					return true;
		return false;
	}

	/// <summary>A swipe the lesson lets through: one that makes a match where one can be made, else any it allows.</summary>
	static string Swipe ()
	{
		var found = new List<(string move, bool match)> ();
		foreach (var (dir, dx, dy) in new[] { ("right", 1, 0), ("left", -1, 0), ("up", 0, 1), ("down", 0, -1) }) {
			if (SwipeEvent.swipeRightRestriction && dir != "right" || SwipeEvent.swipeDownRestriction && dir != "down") continue;
			for (int x = 0; x < 6; x++)
				for (int y = 0; y < 6; y++) {
					Transform t = Board.mainBoard [x, y];
					if (t == null || !t.GetComponent<TopLevelBlock> ().canBeSelected || x + dx < 0 || x + dx > 5 || y + dy < 0 || y + dy > 5) continue;
					var b = new TopLevelBlock[6, 6];
					for (int i = 0; i < 6; i++)
						for (int j = 0; j < 6; j++) b [i, j] = Board.mainBoard [i, j]?.GetComponent<TopLevelBlock> ();
					(b [x, y], b [x + dx, y + dy]) = (b [x + dx, y + dy], b [x, y]);
					found.Add (("swipe " + x + " " + y + " " + dir, Matches (b)));
				}
		}
		return found.OrderByDescending (f => f.match).Select (f => f.move).FirstOrDefault ();
	}

	/// <summary>A new player's first start, then the tutorial from level selection.</summary>
	static Game StartTutorial ()
	{
		// Where the lesson stands is kept in a static, as a fresh process has it.
		AfterFirstWinSequence.currentPart = AfterFirstWinSequence.TutPart.Part0;
		var game = Play.Start ();
		game.Run ("click startButton", "click playButton", "press Level 0-10");
		return game;
	}

	/// <summary>Plays the lesson as a new player would: a click on each message, a swipe where it asks for one.</summary>
	static string PlayToTheWin (Game game)
	{
		var shown = new System.Text.StringBuilder ();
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
	}

	[Fact]
	public void AfterTheWinCollectionOpensTheJournalWhereTheLessonGoesOn ()
	{
		var game = StartTutorial ();
		PlayToTheWin (game);
		string shown = game.Run ("wait 3", "click collectionButtonTutorial");
		for (int i = 0; i < 6; i++) shown += game.Run ("tap 10 10", "wait 1");
		Assert.Contains ("scene: LimbJournalScreen", shown);
		Assert.Contains ("Text: Here's the blueprint to my friend.", shown);
		Assert.Contains ("Text: These are combos you can make.", shown);
		Assert.Contains ("Text: Let's go get more parts back!", shown);
	}
}
