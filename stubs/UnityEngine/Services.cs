// Stand-in for the Unity engine (not Unity's code): time, input, screen, application, resources, PlayerPrefs,
// the log, physics raycasts and the camera, written from what the game's scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1f;
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static float fixedDeltaTime { get { return Player.FrameStep * timeScale; } }

		internal static void Advance ()
		{
			deltaTime = Player.FrameStep * timeScale;
			time += deltaTime;
			realtimeSinceStartup += Player.FrameStep;
		}

		internal static void Reset ()
		{
			timeScale = 1f;
			time = deltaTime = realtimeSinceStartup = 0;
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}

	public enum KeyCode { None, Escape, Return, Space, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z }

	/// <summary>Input for one frame, set by the host before the frame and cleared after it.</summary>
	public static class Input
	{
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode> (), up = new HashSet<KeyCode> ();
		static readonly bool[] buttonDown = new bool[3], buttonUp = new bool[3], button = new bool[3];

		public static Touch[] touches { get; set; } = new Touch[0];
		public static int touchCount { get { return touches.Length; } }
		public static Vector3 mousePosition { get; set; }
		public static bool mousePresent { get; set; }

		public static Touch GetTouch (int index) { return touches [index]; }

		public static bool anyKeyDown { get { return down.Count > 0 || buttonDown.Any (b => b); } }
		public static bool anyKey { get { return anyKeyDown || button.Any (b => b); } }

		public static bool GetKeyUp (KeyCode key) { return up.Contains (key); }
		public static bool GetMouseButtonDown (int b) { return buttonDown [b]; }
		public static bool GetMouseButtonUp (int b) { return buttonUp [b]; }

		/// <summary>A key pressed and released in this frame.</summary>
		public static void PressKey (KeyCode key)
		{
			down.Add (key);
			up.Add (key);
		}

		/// <summary>The left button goes down (true) or up (false) at this point in this frame.</summary>
		public static void SetMouse (Vector3 position, bool pressed)
		{
			mousePresent = true;
			mousePosition = position;
			if (pressed) buttonDown [0] = true; else buttonUp [0] = true;
			button [0] = pressed;
		}

		internal static void Clear ()
		{
			down.Clear ();
			up.Clear ();
			Array.Clear (buttonDown, 0, 3);
			Array.Clear (buttonUp, 0, 3);
			touches = new Touch[0];
		}
	}

	public struct Resolution
	{
		public int width, height;
	}

	public static class Screen
	{
		public static int width = 800, height = 480;
		public static float dpi = 160;
		public static Resolution currentResolution { get { return new Resolution { width = width, height = height }; } }
	}

	public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer, WindowsEditor, OSXEditor }

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		public static string persistentDataPath { get { Directory.CreateDirectory (Player.DataPath); return Player.DataPath; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

		public static void LoadLevel (string name) { Player.RequestScene (name); }

		/// <summary>No browser here: the address is printed.</summary>
		public static void OpenURL (string url) { Console.WriteLine ("open URL " + url); }
	}

	public class TextAsset : Object
	{
		public string text { get; }

		public TextAsset (string text) { this.text = text; }
	}

	/// <summary>Assets the host registers by path, then data files under Resources/ beside the game's assembly.</summary>
	public static class Resources
	{
		public static readonly Dictionary<string, Object> assets = new Dictionary<string, Object> ();
		public static string folder = Path.Combine (AppContext.BaseDirectory, "Resources");

		public static T Load<T> (string path) where T : Object { return Load (path, typeof (T)) as T; }

		public static Object Load (string path) { return Load (path, typeof (Object)); }

		public static Object Load (string path, Type type)
		{
			if (assets.TryGetValue (path, out Object asset)) return asset;
			string file = Path.Combine (folder, path);
			if (File.Exists (file + ".txt")) return new TextAsset (File.ReadAllText (file + ".txt")) { name = Path.GetFileName (path) };
			if (File.Exists (file + ".json") && typeof (ScriptableObject).IsAssignableFrom (type)) {
				var o = (ScriptableObject)Activator.CreateInstance (type, true);
				o.name = Path.GetFileName (path);
				using (JsonDocument doc = JsonDocument.Parse (File.ReadAllText (file + ".json")))
					Fill (o, doc.RootElement);
				Player.Send (o, "OnEnable");
				return o;
			}
			return null;
		}

		public static void UnloadUnusedAssets () { }

		static void Fill (object target, JsonElement json)
		{
			foreach (JsonProperty p in json.EnumerateObject ()) {
				FieldInfo f = target.GetType ().GetField (p.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (f != null) f.SetValue (target, Read (p.Value, f.FieldType));
			}
		}

		static object Read (JsonElement json, Type type)
		{
			if (type.IsEnum) return json.ValueKind == JsonValueKind.String ? Enum.Parse (type, json.GetString ()) : Enum.ToObject (type, json.GetInt32 ());
			if (type == typeof (string)) return json.GetString ();
			if (type.IsPrimitive) return Convert.ChangeType (json.ToString (), type, System.Globalization.CultureInfo.InvariantCulture);
			if (type.IsArray || type.IsGenericType) {
				Type item = type.IsArray ? type.GetElementType () : type.GetGenericArguments () [0];
				var list = (System.Collections.IList)Activator.CreateInstance (typeof (List<>).MakeGenericType (item));
				foreach (JsonElement e in json.EnumerateArray ()) list.Add (Read (e, item));
				if (!type.IsArray) return list;
				Array array = Array.CreateInstance (item, list.Count);
				list.CopyTo (array, 0);
				return array;
			}
			object value = type.GetConstructor (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
				? Activator.CreateInstance (type, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject (type);
			Fill (value, json);
			return value;
		}
	}

	/// <summary>Kept in a file under the data path, so they survive a restart.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string loadedFrom;

		static string File { get { return Path.Combine (Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Dictionary<string, string> Values {
			get {
				if (values == null || loadedFrom != File) {
					loadedFrom = File;
					values = System.IO.File.Exists (File)
						? JsonSerializer.Deserialize<Dictionary<string, string>> (System.IO.File.ReadAllText (File))
						: new Dictionary<string, string> ();
				}
				return values;
			}
		}

		static void Set (string key, string value)
		{
			Values [key] = value;
			System.IO.File.WriteAllText (File, JsonSerializer.Serialize (values));
		}

		public static bool HasKey (string key) { return Values.ContainsKey (key); }
		public static int GetInt (string key) { return Values.TryGetValue (key, out string v) ? int.Parse (v) : 0; }
		public static float GetFloat (string key)
		{
			return Values.TryGetValue (key, out string v) ? float.Parse (v, System.Globalization.CultureInfo.InvariantCulture) : 0;
		}
		public static void SetInt (string key, int value) { Set (key, value.ToString ()); }
		public static void SetFloat (string key, float value) { Set (key, value.ToString (System.Globalization.CultureInfo.InvariantCulture)); }
	}

	public static class Debug
	{
		/// <summary>Where log lines go; the host may point it elsewhere.</summary>
		public static Action<string> Output = Console.WriteLine;

		public static bool isDebugBuild {
#if DEBUG
			get { return true; }
#else
			get { return false; }
#endif
		}

		public static void Log (object message) { Output ("" + message); }
		public static void Log (object message, Object context) { Output ("" + message); }
		public static void LogWarning (object message) { Output ("Warning: " + message); }
		public static void LogError (object message) { Output ("Error: " + message); }
		public static void LogException (Exception e) { Output ("Exception: " + e); }
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray (Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public Transform transform { get { return collider.transform; } }
	}

	/// <summary>A box around the object, the size of its scale times size; hit when a point lies inside in x and y.</summary>
	public class Collider : Component
	{
		public Vector3 size = Vector3.one;
		public bool enabled = true;

		public Bounds bounds { get { return new Bounds (transform.position, Vector3.Scale (transform.lossyScale, size)); } }
	}

	public class BoxCollider : Collider { }

	public static class Physics
	{
		public static bool Raycast (Ray ray, out RaycastHit hit) { return Raycast (ray, out hit, float.PositiveInfinity); }

		public static bool Raycast (Ray ray, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit ();
			Collider c = Hit (ray.origin);
			if (c == null) return false;
			hit.collider = c;
			hit.point = new Vector3 (ray.origin.x, ray.origin.y, c.transform.position.z);
			return true;
		}

		static Collider Hit (Vector3 point)
		{
			return Player.ActiveObjects ().SelectMany (g => g.GetComponents<Collider> ())
				.Where (c => c.enabled && c.bounds.Contains (point)).OrderBy (c => c.transform.position.z).FirstOrDefault ();
		}

		internal static Collider ColliderAt (Vector3 screenPoint)
		{
			Camera cam = Camera.main;
			return cam == null ? null : Hit (cam.ScreenToWorldPoint (screenPoint));
		}
	}

	/// <summary>An orthographic camera looking down +z.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		public static Camera main {
			get { return GameObject.FindGameObjectWithTag ("MainCamera")?.GetComponent<Camera> (); }
		}

		public float aspect { get { return (float)Screen.width / Screen.height; } }

		float UnitsPerPixel { get { return orthographicSize * 2 / Screen.height; } }

		public Vector3 ScreenToWorldPoint (Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3 (c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint (Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3 ((p.x - c.x) / UnitsPerPixel + Screen.width / 2f, (p.y - c.y) / UnitsPerPixel + Screen.height / 2f, p.z - c.z);
		}

		public Vector3 WorldToViewportPoint (Vector3 p)
		{
			Vector3 s = WorldToScreenPoint (p);
			return new Vector3 (s.x / Screen.width, s.y / Screen.height, s.z);
		}

		public Ray ScreenPointToRay (Vector3 p) { return new Ray (ScreenToWorldPoint (p), Vector3.forward); }
	}
}

namespace UnityEngine
{
	public class WWW
	{
		public static string EscapeURL (string s) { return System.Uri.EscapeDataString (s); }
	}
}
