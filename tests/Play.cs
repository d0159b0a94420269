using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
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
		// The game keeps its state in statics: each test starts with them as a new process has them.
		foreach (Type type in typeof (StaticVariables).Assembly.GetTypes ().Where (t => !t.ContainsGenericParameters)) {
			foreach (FieldInfo f in type.GetFields (BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (!f.IsLiteral && !f.IsInitOnly) f.SetValue (null, f.FieldType.IsValueType ? Activator.CreateInstance (f.FieldType) : null);
			if (type.TypeInitializer != null) Rerun (type.TypeInitializer);
		}
		Mixpanel.SuperProperties.Clear ();
		UnityEngine.Random.InitState (1);
		return new Game (scene);
	}

	/// <summary>Runs a static constructor again, as reflection alone will not.</summary>
	static void Rerun (ConstructorInfo typeInitializer)
	{
		var method = new DynamicMethod ("Rerun", null, Type.EmptyTypes, typeInitializer.Module, true);
		ILGenerator il = method.GetILGenerator ();
		il.Emit (OpCodes.Call, typeInitializer);
		il.Emit (OpCodes.Ret);
		method.Invoke (null, null);
	}

	/// <summary>Runs the commands and gives all the host printed.</summary>
	public static string Run (this Game game, params string[] commands)
	{
		foreach (string c in commands) game.Command (c);
		return game.TakeOutput ();
	}
}
