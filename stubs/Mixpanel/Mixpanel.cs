// Stand-in for the Mixpanel analytics plug-in and its server (not the plug-in's code), written from the game's
// calls: each event is built as JSON with LitJson and, instead of being sent, appended to mixpanel.log under
// Application.persistentDataPath and printed to the log.
using System;
using System.Collections.Generic;
using System.IO;
using LitJson;
using UnityEngine;

public static class Mixpanel
{
	public static string Token;
	public static Dictionary<string, object> SuperProperties = new Dictionary<string, object> ();

	/// <summary>This device's id, made once and kept beside the log.</summary>
	public static string DistinctID {
		get {
			string file = Path.Combine (Application.persistentDataPath, "mixpanel_id");
			if (!File.Exists (file)) File.WriteAllText (file, Guid.NewGuid ().ToString ());
			return File.ReadAllText (file);
		}
	}

	public static void SendEvent (string eventName, Dictionary<string, object> properties)
	{
		var all = new Dictionary<string, object> (SuperProperties);
		all ["token"] = Token;
		all ["distinct_id"] = DistinctID;
		foreach (var p in properties) all [p.Key] = p.Value;
		Record (new Dictionary<string, object> { { "event", eventName }, { "properties", all } });
	}

	public static void SendPeople (Dictionary<string, object> properties, string operation)
	{
		Record (new Dictionary<string, object> { { "$token", Token }, { "$distinct_id", DistinctID }, { "$" + operation, properties } });
	}

	static void Record (Dictionary<string, object> message)
	{
		string json = JsonMapper.ToJson (message);
		File.AppendAllText (Path.Combine (Application.persistentDataPath, "mixpanel.log"), json + "\n");
		Debug.Log ("Mixpanel: " + json);
	}
}
