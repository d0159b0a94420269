// The host: the example that plays the Unity player's part. It builds the boot scene (or the scene named on the
// command line), then reads one command a line from standard input and prints what changed on screen.
using System;
using UnityEngine;

namespace Host
{
	public static class Program
	{
		public static int Main (string[] args)
		{
			string scene = "Boot";
			Action<string> echo = null;
			for (int i = 0; i < args.Length; i++) {
				if (args [i] == "--seed") UnityEngine.Random.InitState (int.Parse (args [++i]));
				else if (args [i] == "--data") Player.DataPath = args [++i];
				else if (args [i] == "--log") echo = Console.WriteLine;
				else scene = args [i];
			}
			var game = new Game (scene, echo);
			Console.Write (game.TakeOutput ());
			string line;
			while ((line = Console.ReadLine ()) != null) {
				Console.WriteLine ("> " + line);
				if (!game.Command (line)) break;
				Console.Write (game.TakeOutput ());
			}
			Console.Write (game.TakeOutput ());
			return 0;
		}
	}
}
