// Stand-in for the Unity engine (not Unity's code): immediate-mode GUI. Each control drawn is recorded with its style,
// text and screen rect for the host to print; a button is true in the frame the host clicks inside it.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class GUIStyle
	{
		public string name = "";
		public int fontSize;
		public Font font;

		public static implicit operator GUIStyle (string name) { return GUI.skin.GetStyle (name); }
	}

	/// <summary>Gives a blank style of any name asked for, the same one each time.</summary>
	public class GUISkin : Object
	{
		readonly Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle> ();

		public Font font;

		public GUIStyle GetStyle (string name)
		{
			if (!styles.TryGetValue (name, out GUIStyle style)) styles [name] = style = new GUIStyle { name = name };
			return style;
		}

		public GUIStyle label { get { return GetStyle ("label"); } }
		public GUIStyle button { get { return GetStyle ("button"); } }
		public GUIStyle box { get { return GetStyle ("box"); } }
		public GUIStyle window { get { return GetStyle ("window"); } }
		public GUIStyle textField { get { return GetStyle ("textfield"); } }
		public GUIStyle textArea { get { return GetStyle ("textarea"); } }
	}

	public static class GUI
	{
		public class Control
		{
			public string kind, style, text;
			public Rect rect;
			internal int window;

			public override string ToString () { return kind + (style.Length == 0 ? "" : " " + style) + (string.IsNullOrWhiteSpace (text) ? "" : " \"" + text.Replace ("\n", " ") + "\""); }
		}

		public delegate void WindowFunction (int id);

		static readonly GUISkin defaultSkin = new GUISkin ();
		static readonly Stack<Vector2> offsets = new Stack<Vector2> ();
		static Vector2 offset;
		static int sliders, windows, window = -1, clickWindow = -1;

		public static GUISkin skin = defaultSkin;

		/// <summary>The controls drawn in this frame, then in the last whole frame.</summary>
		public static List<Control> drawn = new List<Control> (), lastFrame = new List<Control> ();

		/// <summary>A click at this screen point in the next frame, set by Click, and a slider's new value, set by the host.</summary>
		public static Vector2? click { get; private set; }
		public static int slider = -1;
		public static float sliderValue;

		internal static void Reset ()
		{
			skin = defaultSkin;
			drawn.Clear ();
			lastFrame.Clear ();
			click = null;
			slider = -1;
		}

		internal static void BeginFrame ()
		{
			lastFrame = drawn;
			drawn = new List<Control> ();
			offsets.Clear ();
			offset = Vector2.zero;
			sliders = windows = 0;
			window = -1;
		}

		/// <summary>A click at this point in the next frame. Where windows overlap, only the controls of the one on top,
		/// the last drawn, can take it.</summary>
		public static void Click (Vector2 point)
		{
			click = point;
			clickWindow = drawn.LastOrDefault (c => c.kind == "Window" && c.rect.Contains (point))?.window ?? -1;
		}

		static Rect Record (string kind, Rect r, string text, GUIStyle style)
		{
			var abs = new Rect (r.x + offset.x, r.y + offset.y, r.width, r.height);
			drawn.Add (new Control { kind = kind, style = style?.name ?? "", text = text, rect = abs, window = window });
			return abs;
		}

		static void Push (Rect r)
		{
			offsets.Push (offset);
			offset = new Vector2 (offset.x + r.x, offset.y + r.y);
		}

		static void Pop () { offset = offsets.Count > 0 ? offsets.Pop () : Vector2.zero; }

		public static bool Button (Rect r, string text) { return Button (r, text, skin.button); }

		public static bool Button (Rect r, Texture image) { return Button (r, "", skin.button); }

		public static bool Button (Rect r, string text, GUIStyle style)
		{
			Rect abs = Record ("Button", r, text, style);
			if (click == null || !abs.Contains (click.Value) || window != clickWindow) return false;
			click = null;
			return true;
		}

		public static void Label (Rect r, string text) { Label (r, text, skin.label); }

		public static void Label (Rect r, string text, GUIStyle style) { Record ("Label", r, text, style); }

		public static void Box (Rect r, string text) { Box (r, text, skin.box); }

		public static void Box (Rect r, string text, GUIStyle style) { Record ("Box", r, text, style); }

		public static void DrawTexture (Rect r, Texture image) { Record ("Texture", r, image?.name, null); }

		public static Rect Window (int id, Rect r, WindowFunction func, string text, GUIStyle style)
		{
			int outer = window;
			window = windows++;
			Record ("Window", r, text, style);
			Push (r);
			func (id);
			Pop ();
			window = outer;
			return r;
		}

		public static void BeginGroup (Rect r) { Push (r); }

		public static void EndGroup () { Pop (); }

		public static Vector2 BeginScrollView (Rect r, Vector2 scroll, Rect view, bool horizontal, bool vertical)
		{
			Push (new Rect (r.x - scroll.x, r.y - scroll.y, r.width, r.height));
			return scroll;
		}

		public static void EndScrollView () { Pop (); }

		public static float HorizontalSlider (Rect r, float value, float min, float max)
		{
			Record ("Slider", r, value.ToString ("0.00"), null);
			if (sliders++ != slider) return value;
			slider = -1;
			return Mathf.Clamp (sliderValue, min, max);
		}
	}
}
