/*
 * Checks the analytics events the game records while it is driven through Play.Start and the
 * script commands of game.Run. Each event is read back from mixpanel.log under Player.DataPath,
 * one JSON object per line. Last picks the properties of the newest event with a given name, so
 * every assertion sees the latest send. Numbers go through Number, and fractional statistics are
 * compared with Rounded, which allows a difference of up to 0.001.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LitJson;
using UnityEngine;
using Xunit;
using static Battle;

public class AnalyticsTests
{
	/// <summary>The events the stand-in recorded, each as its JSON.</summary>
	static JsonData[] Recorded ()
	{
		// ReadAllLines throws if nothing has been recorded yet, so a test that expects events
		// fails there rather than seeing an empty list.
		return File.ReadAllLines (Path.Combine (Player.DataPath, "mixpanel.log")).Select (JsonMapper.ToObject).ToArray ();
	}

	/// <summary>
	/// Going through ToJson lets an integer and a fractional property both parse as double, and the
	/// invariant culture reads the decimal point the same way in any locale.
	/// </summary>
	static double Number (JsonData j) { return double.Parse (j.ToJson (), System.Globalization.CultureInfo.InvariantCulture); }

	internal static JsonData Last (string name)
	{
		// The Keys check skips records without an "event" key, such as the people update, where
		// indexing would fail. Last throws when no event has that name, so a missing event fails
		// the test.
		return Recorded ().Last (e => e.Keys.Contains ("event") && (string)e ["event"] == name) ["properties"];
	}

	[Fact]
	public void TheStartSendsGameOpenedCountedAcrossStartsAndThePeopleSet ()
	{
		Play.Start ();
		// The second start uses the same data path, so the count kept from the first start must
		// reach 2.
		Play.Start ("Boot", Player.DataPath);
		Assert.Equal (2, (int)Last ("gameOpened") ["timesPlayed"]);
		JsonData people = Recorded ().Last (e => e.Keys.Contains ("$set"));
		Assert.Equal (Last ("gameOpened") ["distinct_id"].ToString (), people ["$distinct_id"].ToString ());
		Assert.Equal (people ["$distinct_id"].ToString (), people ["$set"] ["distinctID"].ToString ());
	}

	[Fact]
	public void LeavingABattleSendsItsGameplayStatistics ()
	{
		var game = StartLevel (1, out _);
		var (x, y) = SwipeRight (false);
		// The two swipes must give two swaps, one matching and one not, before the pause menu
		// leaves the level, which is reported as "Left".
		game.Run ("swipe " + x + " " + y + " right", "wait 5");
		(x, y) = SwipeRight (true);
		game.Run ("swipe " + x + " " + y + " right", "wait 5", "press Pause_Icon", "click menuButton");
		JsonData gameplay = Last ("Gameplay");
		Assert.Equal (2, (int)gameplay ["totalSwaps"]);
		Assert.Equal (1, (int)gameplay ["totalSwapMatch"]);
		Assert.Equal (1, (int)gameplay ["totalSwapNonMatch"]);
		Assert.Equal ("Boss 1", (string)gameplay ["level"]);
		Assert.Equal ("Left", (string)gameplay ["winlose"]);
		Assert.Equal (GamePlayScript.numTotalMatches, (int)gameplay ["totalMatches"]);
		Assert.True ((int)gameplay ["numBlockClear"] >= 3);
		Assert.True (Number (gameplay ["Time into level (seconds)"]) > 4);
	}

	[Fact]
	public void TheComboStatisticsAreTheMaxMeanMedianAndRoundedModeOfTheMultipliers ()
	{
		double[] Statistics (params float[] multipliers)
		{
			var game = StartLevel (1, out _);
			GamePlayScript.comboMultiplierInfo.AddRange (multipliers);
			game.Run ("press Pause_Icon", "click menuButton");
			JsonData g = Last ("Gameplay");
			return new[] { "maxComboMult", "meanComboMult", "medianComboMult", "modeComboMult" }.Select (k => Number (g [k])).ToArray ();
		}
		// With no multipliers, every statistic is 0 rather than an error.
		Assert.Equal (new double[] { 0, 0, 0, 0 }, Statistics ());
		// Odd count: the middle value; the mode is taken over the multipliers rounded.
		Assert.Equal (new[] { 2.5, 1.8333, 2, 2 }, Statistics (2, 2.5f, 1), new Rounded ());
		// Even count: the mean of the two middle values; a tie in the mode keeps the first.
		Assert.Equal (new[] { 4, 2.5, 2.7, 1 }, Statistics (4, 1.4f, 0.6f, 4), new Rounded ());
	}

	/// <summary>
	/// Equality within 0.001 lets 1.8333 match 5.5 / 3. GetHashCode is always 0, so near-equal
	/// values never land in different buckets and Equals alone decides.
	/// </summary>
	class Rounded : IEqualityComparer<double>
	{
		public bool Equals (double a, double b) { return System.Math.Abs (a - b) < 0.001; }
		public int GetHashCode (double d) { return 0; }
	}

	[Fact]
	public void WinningAStoryLevelSendsGameplayWonAndItsBossCompleted ()
	{
		var game = StartLevel (1, out _);
		Win (game);
		Assert.Equal ("Won", (string)Last ("Gameplay") ["winlose"]);
		Assert.NotNull (Last ("Boss1Completed"));
	}

	[Fact]
	public void PausingAndQuittingTheGameSendTheirEventsWithTheSessionLength ()
	{
		var game = Play.Start ();
		// Waiting 2 seconds before pausing puts the session length above 2. The playTime prefix
		// only holds for a session under a minute.
		game.Run ("wait 2", "pause");
		Assert.True (Number (Last ("Paused Limbs") ["Total session length"]) > 2);
		Assert.StartsWith ("00:00:", (string)Last ("appClosed") ["playTime"]);
		game.Run ("resume");
		// After resume, there must still be exactly one pause event, so resuming must not send
		// another one.
		Assert.Single (Recorded (), e => e.Keys.Contains ("event") && (string)e ["event"] == "Paused Limbs");
		game.Run ("quit");
		Assert.True (Number (Last ("Quit Limbs") ["Total session length"]) > 2);
	}
}
