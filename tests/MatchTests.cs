using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Battle;
using static StaticVariables;

/// <summary>The rules the battle rests on, run on a level's own board.</summary>
public class MatchTests
{
	/// <summary>Paints the board: one letter a cell, top row first (P B G Y S, A any, D dead).</summary>
	static void Paint (params string[] rows)
	{
		var colours = new Dictionary<char, BlockColor> { { 'P', BlockColor.Purple }, { 'B', BlockColor.Blue }, { 'G', BlockColor.Green },
			{ 'Y', BlockColor.Yellow }, { 'S', BlockColor.Salmon }, { 'A', BlockColor.Any }, { 'D', BlockColor.Dead } };
		for (int y = 0; y < 6; y++)
			for (int x = 0; x < 6; x++)
				Board.mainBoard [x, 5 - y].GetComponent<TopLevelBlock> ().col = colours [rows [y] [x]];
	}

	static List<List<TopLevelBlock>> FindMatches ()
	{
		CheckBoardMatchEvent.clearMatchList = new List<List<TopLevelBlock>> ();
		return Board.RecursiveCheckMatchWrapper ();
	}

	[Fact]
	public void MatchesAreRowsAndColumnsOfThreeJoinedInLShapesButNeverDiagonals ()
	{
		StartLevel (1, out _);
		Paint ("YBGPSB",
		       "BYGSPG",
		       "GBYPSB",
		       "PSBGGG",
		       "SPBPSG",
		       "BSBSPG");
		List<List<TopLevelBlock>> matches = FindMatches ();
		// The Y diagonal is no match; the G row and column share a corner; the B column stands alone.
		Assert.Equal (2, matches.Count);
		Assert.Equal (new[] { 3, 5 }, matches.Select (m => m.Count).OrderBy (n => n));
		Assert.DoesNotContain (matches.SelectMany (m => m), b => b.col == BlockColor.Yellow);
	}

	[Fact]
	public void TheBestUnlockedComboSetsTheDamageAndLaterCombosOfTheChainAddToIt ()
	{
		StartLevel (1, out _);
		BattleController battle = Board.GetComponent<BattleController> ();
		// OnMatch is called by the clear this event starts; it makes the list of limbs to throw.
		new ClearMatchesEvent ();
		// Arm, arm, head, torso holds Zoombie (x1.5) and Cereal Killer (x2): the better one counts.
		battle.lastCombo.AddRange (new[] { LimbType.Arm, LimbType.Head, LimbType.Torso, LimbType.Arm });
		Assert.Equal (6, battle.OnMatch ());
		Assert.Equal ("Cereal Killer", comboDictionary [battle.comboNameString].comboName);
		battle.lastCombo.AddRange (new[] { LimbType.Arm, LimbType.Head, LimbType.Torso, LimbType.Arm });
		Assert.Equal (13, battle.OnMatch ());
		battle.OnMatchEnd ();
		// No combo: 0.8 a limb.
		battle.lastCombo.AddRange (new[] { LimbType.Arm, LimbType.Leg, LimbType.Torso });
		Assert.Equal (2, battle.OnMatch ());
		Assert.Equal ("", battle.comboNameString);
		Assert.Equal (50 - 6 - 13 - 2, Enemy.health);
	}

	[Fact]
	public void TheRoundIsLostOnlyWhenNoColourCanStillMakeThree ()
	{
		var game = StartLevel (1, out _);
		WinLoseBehavior result = Board.GetComponent<WinLoseBehavior> ();
		// Two yellow and one Any still make three; Salmon and Dead count for nothing.
		Leave ((0, 0, BlockColor.Yellow), (2, 0, BlockColor.Yellow), (4, 0, BlockColor.Any), (1, 0, BlockColor.Dead), (3, 0, BlockColor.Salmon));
		Board.CheckForLoseCondition ();
		Assert.False (result.gameDone);
		Leave ((0, 0, BlockColor.Yellow), (2, 0, BlockColor.Yellow), (4, 0, BlockColor.Salmon), (1, 0, BlockColor.Dead), (3, 0, BlockColor.Blue));
		Board.CheckForLoseCondition ();
		Assert.True (result.gameDone);
		Assert.Contains ("Window loseScreen", game.Run ("wait 1"));
	}

	[Fact]
	public void ClearedBlocksAreCountedAndEnoughOfThemFillTheBoardAgain ()
	{
		var game = StartLevel (1, out _);
		SpawnBlockAbstract refill = Board.GetComponent<SpawnBlockAbstract> ();
		game.Run (Swipes ((block, dir) => true).First (), "wait 4");
		int cleared = refill.GetMatchCount ();
		Assert.True (cleared >= 3);
		Assert.Equal (36 - cleared, Board.CountBlocksOnBoard ());
		// Level 1 refills after 19 cleared blocks.
		refill.AddToMatchCount (18 - cleared);
		game.Run ("wait 2");
		Assert.Equal (0, ((FillBoardEveryMatch)refill).count);
		refill.AddToMatchCount (1);
		game.Run ("wait 4");
		Assert.Equal (1, ((FillBoardEveryMatch)refill).count);
		Assert.Equal (36, Board.CountBlocksOnBoard ());
		Assert.Equal (0, refill.GetMatchCount ());
		// Blocks cleared past the goal count towards the next refill.
		refill.AddToMatchCount (21);
		game.Run ("wait 4");
		Assert.Equal (2, ((FillBoardEveryMatch)refill).count);
		Assert.Equal (2, refill.GetMatchCount ());
	}

	[Fact]
	public void TwoFallsAskedForDuringAClearMoveTheBlocksAsOneFallDoes ()
	{
		float Fall (int requests)
		{
			var game = StartLevel (1, out _);
			Transform top = Board.mainBoard [0, 5];
			Board.mainBoard [0, 0].gameObject.SetActive (false);
			Board.mainBoard [0, 0] = null;
			GameLogicEvent.isClearingMatches = true;
			for (int i = 0; i < requests; i++) GlobalQueue.Enqueue (new DownwardGravityEvent (), GlobalQueue.gravityQueue);
			game.Frames (3);
			GameLogicEvent.isClearingMatches = false;
			game.Frames (5);
			return top.position.y;
		}
		Assert.Equal (Fall (1), Fall (2), 4);
	}

	[Theory]
	[InlineData (typeof (ClearAllOfOneColorPowerup))]
	[InlineData (typeof (GiantLimbPowerup))]
	[InlineData (typeof (IncreasedDamagePowerup))]
	public void AQueuedPowerUpArrivesWithTheRefillAndClearingItDoesItsEffect (System.Type kind)
	{
		var game = StartLevel (3, out _);
		var (x, y) = SwipeRight (true);
		game.Run ("swipe " + x + " " + y + " right", "wait 4");
		Powerup.AddPowerupToList (kind);
		Board.GetComponent<SpawnBlockAbstract> ().AddToMatchCount (20);
		game.Run ("wait 6");
		TopLevelBlock powerup = Board.mainBoard.Cast<Transform> ().Where (t => t != null).Select (t => t.GetComponent<TopLevelBlock> ())
			.Single (b => b.GetType () == kind);
		BlockColor colour = powerup.col;
		LimbType limb = powerup.GetComponent<LimbBehavior> ().limb;
		float health = Enemy.health;
		CheckBoardMatchEvent.clearMatchList = new List<List<TopLevelBlock>> { new List<TopLevelBlock> { powerup } };
		new ClearMatchesEvent ().Run ();
		game.Run ("wait 3");
		IEnumerable<Transform> left = Board.mainBoard.Cast<Transform> ().Where (t => t != null);
		// The blocks a power-up adds attack with it: more than its own one limb's damage.
		if (kind == typeof (ClearAllOfOneColorPowerup))
			Assert.DoesNotContain (left, t => t.GetComponent<TopLevelBlock> ().col == colour);
		else if (kind == typeof (GiantLimbPowerup))
			Assert.DoesNotContain (left, t => t.GetComponent<LimbBehavior> ().limb == limb);
		else
			Assert.Equal (1.5f, BattleController.defaultComboMultiplier);
		Assert.True (health - Enemy.health >= (kind == typeof (IncreasedDamagePowerup) ? 1 : 3));
	}
}
