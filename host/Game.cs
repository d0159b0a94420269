// The host's driver: loads a scene, turns commands into mouse, touch, key and GUI input for the engine stand-in,
// runs frames and tells what changed on screen. The console program and the tests both drive the game through it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

namespace Host
{
	public class Game
	{
		readonly StringBuilder output = new StringBuilder ();
		readonly Dictionary<string, string> shown = new Dictionary<string, string> ();

		/// <summary>Every line the game logged, in order.</summary>
		public readonly List<string> Log = new List<string> ();

		public Game (string scene) : this (scene, null) { }

		/// <summary>Starts at this scene; log lines are kept in Log and also handed to echo, where given.</summary>
		public Game (string scene, Action<string> echo)
		{
			Player.Reset ();
			Debug.Output = line => { Log.Add (line); echo?.Invoke (line); };
			AudioSource.started.Clear ();
			Player.SceneLoader = Scenes.Build;
			Scenes.RegisterAssets ();
			Player.LoadScene (scene);
			Frames (5);
			Report ();
		}

		public string TakeOutput ()
		{
			string s = output.ToString ();
			output.Clear ();
			return s;
		}

		/// <summary>Runs one command and the frames after it; false once the player quits.</summary>
		public bool Command (string line)
		{
			string[] w = line.Trim ().Split (' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) return true;
			string rest = string.Join (" ", w.Skip (1));
			switch (w [0]) {
			case "click":
				int nth = w.Length > 2 && int.TryParse (w [w.Length - 1], out int n) ? n : 1;
				GUI.Control control = GUI.drawn.Where (c => c.kind == "Button" && c.style == w [1]).Skip (nth - 1).FirstOrDefault ();
				if (control == null) return Say ("no button " + w [1]);
				Vector2 point = control.rect.center;
				GUI.Click (point);
				// A finger down there too, as on a touch screen, whose y runs up.
				Input.touches = new[] { new Touch { position = new Vector2 (point.x, Screen.height - point.y), phase = TouchPhase.Began } };
				break;
			case "press":
				if (!Press (rest)) return Say ("nothing to press named " + rest);
				break;
			case "swipe":
				if (!Swipe (int.Parse (w [1]), int.Parse (w [2]), w [3])) return Say ("no board here");
				break;
			case "tap":
				int tx = int.Parse (w [1]), ty = int.Parse (w [2]);
				Click (CellOnScreen (tx, ty) ?? new Vector3 (tx, ty, 0));
				break;
			case "key":
				Input.PressKey ((KeyCode)Enum.Parse (typeof (KeyCode), w [1], true));
				break;
			case "wait":
				Frames ((int)(float.Parse (w [1], CultureInfo.InvariantCulture) / Player.FrameStep));
				break;
			case "slider":
				GUI.slider = int.Parse (w [1]) - 1;
				GUI.sliderValue = float.Parse (w [2], CultureInfo.InvariantCulture);
				break;
			case "pause":
			case "resume":
				Player.Broadcast ("OnApplicationPause", w [0] == "pause");
				break;
			case "quit":
				Player.Broadcast ("OnApplicationQuit");
				return false;
			default:
				return Say ("unknown command: " + w [0]);
			}
			Frames (30);
			Report ();
			return true;
		}

		bool Say (string s)
		{
			output.AppendLine (s);
			return true;
		}

		public void Frames (int count)
		{
			for (int i = 0; i < count; i++) Player.Frame ();
		}

		void Click (Vector3 screen)
		{
			Input.SetMouse (screen, true);
			Player.Frame ();
			Input.SetMouse (screen, false);
		}

		bool Press (string name)
		{
			foreach (UnityEngine.UI.Button b in UnityEngine.Object.FindObjectsOfType (typeof (UnityEngine.UI.Button)))
				if (b.name == name || b.GetComponent<UnityEngine.UI.Image> ()?.sprite?.name == name) {
					if (b.interactable) b.onClick.Invoke ();
					return true;
				}
			GameObject g = GameObject.Find (name);
			if (g == null || g.GetComponent<Collider> () == null || Camera.main == null) return false;
			Click (Camera.main.WorldToScreenPoint (g.transform.position));
			return true;
		}

		static BoardBehavior Board { get { return GameObject.FindGameObjectWithTag ("GameController")?.GetComponent<BoardBehavior> (); } }

		/// <summary>Where the cell lies on screen, whether a block is there or not; null where no board is shown.</summary>
		static Vector3? CellOnScreen (int x, int y)
		{
			if (Board == null) return null;
			float scale = GamePlayGUIPlacement.blockScale;
			return Camera.main.WorldToScreenPoint (new Vector3 (x * scale + BoardBehavior.blockXOffset, y * scale + BoardBehavior.blockYOffset, 0));
		}

		bool Swipe (int x, int y, string dir)
		{
			Vector3? start = CellOnScreen (x, y);
			if (start == null) return false;
			var move = new Vector2 (dir == "right" ? 60 : dir == "left" ? -60 : 0, dir == "up" ? 60 : dir == "down" ? -60 : 0);
			Vector2 from = start.Value;
			Input.touches = new[] { new Touch { position = from, phase = TouchPhase.Began } };
			Player.Frame ();
			Input.touches = new[] { new Touch { position = from + move, deltaPosition = move, phase = TouchPhase.Ended } };
			return true;
		}

		/// <summary>Prints each part of the screen that changed since the last report.</summary>
		public void Report ()
		{
			Show ("scene", "scene: " + Application.loadedLevelName);
			Show ("gui", string.Join ("\n", GUI.drawn.Select (c => "  " + c)));
			Show ("ui", string.Join ("\n", UnityEngine.Object.FindObjectsOfType (typeof (UnityEngine.UI.Button)).Cast<UnityEngine.UI.Button> ()
				.Select (b => "  [" + (b.GetComponent<UnityEngine.UI.Image> ()?.sprite?.name ?? b.name) + (b.interactable ? "]" : "] locked"))));
			foreach (TextMesh t in UnityEngine.Object.FindObjectsOfType (typeof (TextMesh)))
				Show ("text " + t.name, t.text.Length == 0 ? "" : t.name + ": " + t.text.Replace ("\n", " "));
			foreach (UnityEngine.UI.Text t in UnityEngine.Object.FindObjectsOfType (typeof (UnityEngine.UI.Text)))
				Show ("ui text " + t.name, t.text.Length == 0 ? "" : t.name + ": " + t.text.Replace ("\n", " "));
			foreach (GUITexture t in UnityEngine.Object.FindObjectsOfType (typeof (GUITexture)))
				Show ("picture " + t.name, t.texture == null ? "" : t.name + " shows " + t.texture.name);
			foreach (string s in AudioSource.started) output.AppendLine ("sound " + s);
			AudioSource.started.Clear ();
			Show ("board", BoardText ());
			EnemyBehavior enemy = GameObject.FindGameObjectWithTag ("Enemy")?.GetComponent<EnemyBehavior> ();
			Show ("enemy", enemy == null ? "" : "enemy " + enemy.name + ": health " + enemy.health + "/" + enemy.maxHealth + ", attacks in " + enemy.attackCounter);
		}

		void Show (string key, string text)
		{
			if (shown.TryGetValue (key, out string was) && was == text) return;
			shown [key] = text;
			if (text.Length > 0) output.AppendLine (text);
		}

		/// <summary>The board, top row first: each cell its colour's letter (lower case where the block can't be selected)
		/// and its limb's, a * after a power-up, or dots where the cell is empty.</summary>
		public static string BoardText ()
		{
			BoardBehavior board = Board;
			if (board == null || board.mainBoard == null) return "";
			var sb = new StringBuilder ("board:\n");
			for (int y = board.boardHeight - 1; y >= 0; y--) {
				sb.Append ("  ");
				for (int x = 0; x < board.boardWidth; x++) {
					Transform t = board.mainBoard [x, y];
					TopLevelBlock b = t == null ? null : t.GetComponent<TopLevelBlock> ();
					if (b == null) { sb.Append (".. "); continue; }
					LimbBehavior limb = t.GetComponent<LimbBehavior> ();
					char colour = b.col.ToString () [0];
					sb.Append (b.canBeSelected ? colour : char.ToLower (colour)).Append (limb == null ? '-' : "-alth" [(int)limb.limb]).Append (b is Powerup ? '*' : ' ');
				}
				sb.Append ('\n');
			}
			return sb.ToString ().TrimEnd ();
		}
	}
}
