using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class AnalyticsTests
{
	static string[] Recorded () { return File.ReadAllLines (Path.Combine (Player.DataPath, "mixpanel.log")); }

	[Fact]
	public void TheStartSendsGameOpenedCountedAcrossStartsAndThePeopleSet ()
	{
		Play.Start ();
		Play.Start ("Boot", Player.DataPath);
		string[] events = Recorded ();
		Assert.Contains (events, e => e.Contains ("\"event\":\"gameOpened\"") && e.Contains ("\"timesPlayed\":2"));
		Assert.Contains (events, e => e.StartsWith ("{\"$token\"") && e.Contains ("\"$set\""));
	}

	[Fact]
	public void LeavingABattleSendsItsGameplayStatistics ()
	{
		var game = Play.Start ();
		game.Run ("key U", "click startButton", "click playButton", "press Level 1-10", "press Pause_Icon", "click menuButton");
		string gameplay = Recorded ().Last (e => e.Contains ("\"event\":\"Gameplay\""));
		Assert.Contains ("\"totalSwaps\"", gameplay);
		Assert.Contains ("\"Time into level (seconds)\"", gameplay);
	}

	[Fact]
	public void QuittingSendsTheSessionLength ()
	{
		var game = Play.Start ();
		game.Run ("quit");
		Assert.Contains (Recorded (), e => e.Contains ("\"event\":\"Quit Limbs\"") && e.Contains ("\"Total session length\""));
	}
}
