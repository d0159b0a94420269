// Stand-in for the Unity engine (not Unity's code): the frame loop, the life-cycle messages, coroutines and scene
// switching. The host (host/) drives it: it registers the scene loader, loads a scene and calls Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Player
	{
		public const float FrameStep = 0.02f;

		internal static readonly List<GameObject> all = new List<GameObject> ();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine> ();
		static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>> ();
		static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo> ();
		internal static bool building, makingAssets;
		static string pendingScene;
		static Collider pressed, hovered;

		/// <summary>Builds the objects of the scene with this name; registered by the host.</summary>
		public static Action<string> SceneLoader;

		/// <summary>Where PlayerPrefs and the game's files are kept.</summary>
		public static string DataPath = System.IO.Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.LocalApplicationData), "game");

		/// <summary>Objects made inside build are prefabs or assets: in no scene, never awake.</summary>
		public static T MakeAsset<T> (Func<T> build)
		{
			bool was = makingAssets;
			makingAssets = true;
			try { return build (); } finally { makingAssets = was; }
		}

		/// <summary>Clears every object and coroutine, for a fresh start.</summary>
		public static void Reset ()
		{
			foreach (GameObject g in all)
				foreach (GameObject o in g.Tree ()) {
					o.destroyed = true;
					foreach (Component c in o.components) c.destroyed = true;
				}
			all.Clear ();
			coroutines.Clear ();
			destroyQueue.Clear ();
			pendingScene = null;
			pressed = hovered = null;
			Time.Reset ();
			Input.Clear ();
			GUI.Reset ();
		}

		/// <summary>Loads a scene now: every root not kept goes, then the loader builds the scene, then it wakes.</summary>
		public static void LoadScene (string name)
		{
			foreach (GameObject g in all.ToArray ())
				if (!g.destroyed && g.transform.parent == null && !g.keptOnLoad) DestroyNow (g);
			int first = all.Count;
			building = true;
			try { SceneLoader (name); } finally { building = false; }
			Application.loadedLevelName = name;
			foreach (GameObject g in all.Skip (first).ToArray ())
				if (!g.destroyed && g.transform.parent == null) g.AwakeAll ();
		}

		internal static void RequestScene (string name) { pendingScene = name; }

		internal static IEnumerable<GameObject> ActiveObjects () { return all.Where (g => g.activeInHierarchy); }

		static IEnumerable<MonoBehaviour> Running ()
		{
			return ActiveObjects ().ToArray ().SelectMany (g => g.components.OfType<MonoBehaviour> ().ToArray ())
				.Where (b => b.enabled && b.awoken && !b.destroyed && b.gameObject.activeInHierarchy);
		}

		/// <summary>One frame: Start, FixedUpdate, mouse messages, Update, coroutines, LateUpdate, OnGUI, then
		/// destroys and the scene switch.</summary>
		public static void Frame ()
		{
			// Each frame advances time by the fixed FrameStep scaled by timeScale, unlike Unity,
			// where deltaTime follows the real time between frames.
			Time.Advance ();
			GUI.BeginFrame ();
			foreach (MonoBehaviour b in Running ().Where (b => !b.started).ToArray ()) Begin (b);
			// Exactly one fixed step runs per frame here, unlike Unity, which runs FixedUpdate
			// zero or more times per frame as time accumulates.
			if (Time.timeScale > 0) {
				foreach (MonoBehaviour b in Running ()) Send (b, "FixedUpdate");
				foreach (Rigidbody2D body in ActiveObjects ().SelectMany (g => g.GetComponents<Rigidbody2D> ()).ToArray ()) body.Simulate (Time.fixedDeltaTime);
				StepCoroutines (true);
			}
			MouseMessages ();
			foreach (MonoBehaviour b in Running ()) if (b.started) Send (b, "Update");
			StepCoroutines (false);
			foreach (MonoBehaviour b in Running ()) if (b.started) Send (b, "LateUpdate");
			foreach (MonoBehaviour b in Running ()) if (b.started) Send (b, "OnGUI");
			foreach (var pair in destroyQueue.ToArray ())
				if (pair.Value <= Time.time) {
					destroyQueue.Remove (pair);
					DestroyNow (pair.Key);
				}
			all.RemoveAll (g => g.destroyed);
			Input.Clear ();
			if (pendingScene != null) {
				string scene = pendingScene;
				pendingScene = null;
				LoadScene (scene);
			}
		}

		static void Begin (MonoBehaviour b)
		{
			b.started = true;
			Send (b, "Start");
		}

		static void StepCoroutines (bool fixedStep)
		{
			foreach (Coroutine c in coroutines.ToArray ())
				if (!c.done && c.waitsForFixedUpdate == fixedStep) c.Resume ();
			coroutines.RemoveAll (c => c.done);
		}

		/// <summary>
		/// Only enter, exit, down and up are sent; Unity also sends OnMouseOver and OnMouseDrag
		/// every frame, and OnMouseUpAsButton, which this stub never does.
		/// </summary>
		static void MouseMessages ()
		{
			Collider under = Input.mousePresent ? Physics.ColliderAt (Input.mousePosition) : null;
			if (under != hovered) {
				if (hovered) hovered.gameObject.SendMessage ("OnMouseExit");
				if (under) under.gameObject.SendMessage ("OnMouseEnter");
				hovered = under;
			}
			if (Input.GetMouseButtonDown (0) && under) {
				pressed = under;
				under.gameObject.SendMessage ("OnMouseDown");
			}
			if (Input.GetMouseButtonUp (0) && pressed) {
				Collider was = pressed;
				pressed = null;
				if (was) was.gameObject.SendMessage ("OnMouseUp");
			}
		}

		internal static void Wake (Component c)
		{
			if (c.awoken) {
				if (c is Behaviour b && b.enabled) Send (c, "OnEnable");
				return;
			}
			c.awoken = true;
			Send (c, "Awake");
			if (!c.destroyed && (!(c is Behaviour be) || be.enabled)) Send (c, "OnEnable");
		}

		internal static void ActiveChanged (GameObject g, bool nowActive)
		{
			if (g.isAsset || building) return;
			foreach (GameObject o in g.Tree ().Where (o => o.activeSelf).ToArray ())
				foreach (Component c in o.components.ToArray ()) {
					if (nowActive) Wake (c);
					else if (c.awoken) {
						if (c is MonoBehaviour m) m.StopAllCoroutines ();
						if (!(c is Behaviour b) || b.enabled) Send (c, "OnDisable");
					}
				}
		}

		internal static void DestroyLater (Object obj, float delay) { destroyQueue.Add (new KeyValuePair<Object, float> (obj, Time.time + delay)); }

		internal static void DestroyNow (Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject g) {
				bool wasActive = g.activeInHierarchy;
				foreach (GameObject o in g.Tree ().Reverse ().ToArray ()) {
					foreach (Component c in o.components.ToArray ()) DestroyComponent (c, wasActive);
					o.destroyed = true;
				}
				g.transform.parent?.children.Remove (g.transform);
			} else if (obj is Component c) {
				DestroyComponent (c, c.gameObject.activeInHierarchy);
				c.gameObject.components.Remove (c);
			} else obj.destroyed = true;
		}

		static void DestroyComponent (Component c, bool active)
		{
			if (c is MonoBehaviour m) m.StopAllCoroutines ();
			if (active && c.awoken && (!(c is Behaviour b) || b.enabled)) Send (c, "OnDisable");
			if (c.awoken) Send (c, "OnDestroy");
			c.destroyed = true;
		}

		/// <summary>Sends a message to every awake script, as Unity does when the application pauses or quits.</summary>
		public static void Broadcast (string message, params object[] args)
		{
			foreach (GameObject g in all.ToArray ())
				foreach (Component c in g.components.ToArray ())
					if (c.awoken && !c.destroyed) Send (c, message, args);
		}

		/// <summary>Calls the method of that name, private ones too, the most derived first; a Start or other message that
		/// returns IEnumerator runs as a coroutine.</summary>
		internal static void Send (Object target, string message, params object[] args)
		{
			MethodInfo m = Message (target.GetType (), message, args.Length);
			// A message may be declared without the argument Unity passes.
			if (m == null && args.Length > 0 && (m = Message (target.GetType (), message, 0)) != null) args = new object[0];
			if (m == null) return;
			object result;
			try {
				result = m.Invoke (target, args);
			} catch (TargetInvocationException e) {
				Debug.LogException (e.InnerException);
				return;
			}
			if (result is IEnumerator routine && target is MonoBehaviour mb) mb.StartCoroutine (routine);
		}

		static MethodInfo Message (Type type, string name, int arity)
		{
			string key = type.FullName + ":" + name + ":" + arity;
			if (messages.TryGetValue (key, out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault (m => m.Name == name && m.GetParameters ().Length == arity);
			return messages [key] = found;
		}
	}

	/// <summary>A running coroutine: a stack of nested iterators and what it waits for.</summary>
	public class Coroutine : YieldInstruction
	{
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator> ();
		readonly MonoBehaviour owner;
		float resumeAt;
		Coroutine waitingFor;
		internal bool done, waitsForFixedUpdate;

		internal Coroutine (MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			stack.Push (routine);
		}

		internal void Stop ()
		{
			done = true;
			owner.coroutines.Remove (this);
		}

		internal void Resume ()
		{
			if (waitingFor != null && !waitingFor.done) return;
			if (Time.time < resumeAt) return;
			Step ();
		}

		internal void Step ()
		{
			waitingFor = null;
			waitsForFixedUpdate = false;
			resumeAt = 0;
			while (!done && stack.Count > 0) {
				if (!owner || !owner.gameObject.activeInHierarchy) {
					Stop ();
					return;
				}
				IEnumerator top = stack.Peek ();
				bool more;
				try {
					more = top.MoveNext ();
				} catch (Exception e) {
					Debug.LogException (e);
					Stop ();
					return;
				}
				if (!more) {
					stack.Pop ();
					continue;
				}
				switch (top.Current) {
				case WaitForSeconds w:
					resumeAt = Time.time + w.seconds;
					return;
				case WaitForFixedUpdate _:
					waitsForFixedUpdate = true;
					return;
				case Coroutine c:
					waitingFor = c;
					return;
				case IEnumerator nested:
					stack.Push (nested);
					continue;
				default:
					return;
				}
			}
			if (stack.Count == 0) Stop ();
		}
	}

	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class WaitForFixedUpdate : YieldInstruction { }
}
