using System;
using System.Collections.Generic;
using System.Linq;
using Host;
using UnityEngine;

/// <summary>A battle started as a player would, and looks at its board.</summary>
static class Battle
{
	public static Game StartLevel (int level, out string shown)
	{
		var game = Play.Start ();
		shown = game.Run ("key U", "click startButton", "click playButton", "press Level " + level + "-10");
		return game;
	}

	public static BoardBehavior Board { get { return GameObject.FindGameObjectWithTag ("GameController").GetComponent<BoardBehavior> (); } }

	public static EnemyBehavior Enemy { get { return GameObject.FindGameObjectWithTag ("Enemy").GetComponent<EnemyBehavior> (); } }

	/// <summary>Kills the enemy and plays the story level's win through: the reward limb waits for a tap, then the
	/// win window opens.</summary>
	public static string Win (Game game)
	{
		Enemy.StartCoroutine (Enemy.TakeDamage ((int)Enemy.maxHealth));
		return game.Run ("wait 15", "tap 10 10", "wait 3");
	}

	/// <summary>The cell's colour; Dead stands for an empty cell, which the swipes below never match.</summary>
	public static StaticVariables.BlockColor Colour (int x, int y)
	{
		Transform t = Board.mainBoard [x, y];
		return t == null ? StaticVariables.BlockColor.Dead : t.GetComponent<TopLevelBlock> ().col;
	}

	public static bool Matches (StaticVariables.BlockColor[,] c)
	{
		for (int x = 0; x < 6; x++)
			for (int y = 0; y < 6; y++)
				if (c [x, y] != StaticVariables.BlockColor.Dead
					&& ((x < 4 && c [x, y] == c [x + 1, y] && c [x, y] == c [x + 2, y]) || (y < 4 && c [x, y] == c [x, y + 1] && c [x, y] == c [x, y + 2])))
					return true;
		return false;
	}

	public static StaticVariables.BlockColor[,] Colours ()
	{
		var c = new StaticVariables.BlockColor[6, 6];
		for (int x = 0; x < 6; x++)
			for (int y = 0; y < 6; y++) c [x, y] = Colour (x, y);
		return c;
	}

	/// <summary>A swipe to the right at some cell that makes a match, or does not.</summary>
	public static (int x, int y) SwipeRight (bool makesMatch)
	{
		for (int y = 0; y < 6; y++)
			for (int x = 0; x < 5; x++) {
				if (Board.mainBoard [x, y] == null || Board.mainBoard [x + 1, y] == null) continue;
				var c = Colours ();
				(c [x, y], c [x + 1, y]) = (c [x + 1, y], c [x, y]);
				if (Matches (c) == makesMatch) return (x, y);
			}
		throw new System.Exception ("no such swipe");
	}


	/// <summary>The swipes the filter lets through, as commands, those that make a match first.</summary>
	public static IEnumerable<string> Swipes (Func<TopLevelBlock, string, bool> allowed)
	{
		var found = new List<(string move, bool match)> ();
		foreach (var (dir, dx, dy) in new[] { ("right", 1, 0), ("left", -1, 0), ("up", 0, 1), ("down", 0, -1) })
			for (int x = Math.Max (0, -dx); x < 6 - Math.Max (0, dx); x++)
				for (int y = Math.Max (0, -dy); y < 6 - Math.Max (0, dy); y++) {
					Transform t = Board.mainBoard [x, y];
					// A block moves sideways into an empty cell, but never up or down into one.
					if (t == null || dy != 0 && Board.mainBoard [x + dx, y + dy] == null || !allowed (t.GetComponent<TopLevelBlock> (), dir)) continue;
					var c = Colours ();
					(c [x, y], c [x + dx, y + dy]) = (c [x + dx, y + dy], c [x, y]);
					found.Add (("swipe " + x + " " + y + " " + dir, Matches (c)));
				}
		return found.OrderByDescending (f => f.match).Select (f => f.move);
	}

	/// <summary>Leaves only these blocks in the grid: (x, y, colour).</summary>
	public static void Leave (params (int x, int y, StaticVariables.BlockColor colour)[] blocks)
	{
		var kept = blocks.Select (b => (Board.mainBoard [b.x, b.y], b.colour)).ToArray ();
		for (int x = 0; x < 6; x++)
			for (int y = 0; y < 12; y++) Board.mainBoard [x, y] = null;
		foreach (var ((t, colour), b) in kept.Zip (blocks)) {
			t.GetComponent<TopLevelBlock> ().col = colour;
			Board.mainBoard [b.x, b.y] = t;
		}
	}

}
