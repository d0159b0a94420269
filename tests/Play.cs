using System;
using System.IO;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Starts the game through the host, with a data folder of the test's own.</summary>
static class Play
{
	public static Game Start (string scene = "Boot", string data = null)
	{
		Player.DataPath = data ?? Path.Combine (Path.GetTempPath (), "game-test-" + Guid.NewGuid ());
		Mixpanel.SuperProperties.Clear ();
		UnityEngine.Random.InitState (1);
		return new Game (scene);
	}

	/// <summary>Runs the commands and gives all the host printed.</summary>
	public static string Run (this Game game, params string[] commands)
	{
		foreach (string c in commands) game.Command (c);
		return game.TakeOutput ();
	}
}
