// The host's scenes: for each scene name the scripts load, the objects that the scripts look up, each with its
// name, tag, components and the inspector values they read, and blank art. No Unity scene files are involved.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>Builds the scene of that name; the boot scene also builds the objects kept across scenes.</summary>
		public static void Build (string name)
		{
			// The SoundManager object, which Persistent tags "SoundManager", shows that the kept
			// objects already exist, so a second Build does not make them twice. Only active
			// objects are found, so an inactive SoundManager counts as absent.
			bool booted = GameObject.FindGameObjectWithTag ("SoundManager") != null;
			if (!booted) Persistent ();
			switch (name) {
			case "Boot":
				Obj ("Splash", null, typeof (SplashScreenScript));
				Obj ("Share", null, typeof (RectTransform), typeof (Button), typeof (BasicTwitter));
				Button share = GameObject.Find ("Share").GetComponent<Button> ();
				// The click is wired here to the Tweet method of the BasicTwitter on the same
				// object. Find returns the first active object named Share, which is the one just
				// made.
				share.onClick.AddListener (share.GetComponent<BasicTwitter> ().Tweet);
				break;
			case "StartScreen":
				Obj ("StartScreen", null, typeof (StartScreenScript));
				break;
			case "LevelSelectionScreen":
				LevelSelection ();
				break;
			case "LimbJournalScreen":
				Journal ();
				break;
			case "SettingsScreen":
				Obj ("Settings", null, typeof (SettingsScript));
				// The two mute buttons each have a BoxCollider and sit two units either side of
				// the origin, so they do not share a spot.
				Obj ("MuteMusicButton", null, typeof (BoxCollider), typeof (MuteMusicButtonScript)).transform.position = new Vector3 (-2, 0, 0);
				Obj ("MuteSoundButton", null, typeof (BoxCollider), typeof (MuteSoundButtonScript)).transform.position = new Vector3 (2, 0, 0);
				Camera ();
				break;
			case "CreditsScreen":
				Credits ();
				break;
			case "DummyLevel":
				Obj ("DummyLevel", null, typeof (DummyLevelScript));
				break;
			case "GamePlayScreen":
				Battle (false);
				break;
			case "TutorialScene":
				Battle (true);
				break;
			default:
				// An unknown name throws only after Persistent has run, so on a first call the
				// kept objects stay built.
				throw new ArgumentException ("no scene named " + name);
			}
			// A scene started on its own, not from the boot scene, still needs the saved progress.
			if (!booted && name != "Boot") StaticVariables.LoadData ();
		}

		/// <summary>The objects of the boot scene that every later scene uses.</summary>
		static void Persistent ()
		{
			// Its tag is the one Build checks to decide whether these objects exist.
			GameObject sound = Obj ("SoundManager", "SoundManager", typeof (SoundManager));
			// Each audio player is tagged with its own name and parented under the SoundManager.
			foreach (string player in new[] { "FXPlayer", "BGMPlayer", "AMBPlayer" })
				Obj (player, player, typeof (AudioSource)).transform.SetParent (sound.transform);
			Obj ("StaticVariables", null, typeof (StaticVariables));
			Obj ("Mixpanel", null, typeof (InitializeMixpanel), typeof (Mixpanel_OnApplicationQuit));
			Obj ("PlayerManager", null, typeof (PlayerManager));
		}

		static void LevelSelection ()
		{
			GameObject script = Obj ("LevelSelection", null, typeof (LevelSelectionScript));
			LevelSelectionScript level = script.GetComponent<LevelSelectionScript> ();
			level.scrollArea = Obj ("ScrollArea", null, typeof (RectTransform));
			// The button, a RectTransform with an Image, a Button and a child Lock image, is built
			// inside Player.MakeAsset, and the result of that call is stored as the prefab.
			level.levelSelectionPrefab = Player.MakeAsset (() => {
				GameObject button = Obj ("LevelButton", null, typeof (RectTransform), typeof (Image), typeof (Button));
				Obj ("Lock", null, typeof (Image)).transform.SetParent (button.transform);
				return button;
			});
			// This makes 91 sprites. The first ten, "Level 0-10" to "Level 9-10", take indexes 0
			// to 9. Then come "Level b-m" for b and m from 1 to 9, with m running fastest, so
			// index 10 is "Level 1-1", 18 is "Level 1-9" and 19 is "Level 2-1".
			level.levelSprites = Enumerable.Range (0, 10).Select (i => Blank<Sprite> ("Level " + i + "-10"))
				.Concat (Enumerable.Range (1, 9).SelectMany (b => Enumerable.Range (1, 9).Select (m => Blank<Sprite> ("Level " + b + "-" + m)))).ToList ();
		}

		static void Journal ()
		{
			// The journal script and the after-first-win sequence share one object.
			Obj ("LimbJournal", null, typeof (LimbJounalScript), typeof (AfterFirstWinSequence));
			GameObject bubble = Obj ("SpeechBubble", "SpeechBubble", typeof (SpriteRenderer));
			// Speech_Bubble_Backwards is a child of the tagged SpeechBubble.
			Obj ("Speech_Bubble_Backwards", null, typeof (SpriteRenderer)).transform.SetParent (bubble.transform);
			Camera ();
			// LAK, who goes on with the lesson here after the first win.
			Obj ("LAK", "LAK", typeof (SpriteRenderer), typeof (Animator));
			// These four sit at the root, not under LAK or the bubble; in the battle scenes
			// LAKText is a child of LAK instead.
			Obj ("Speech_Bubble", null, typeof (SpriteRenderer));
			Obj ("LAKText", null, typeof (TextMesh), typeof (MeshRenderer));
			Obj ("Text", null, typeof (RectTransform), typeof (Text));
			Obj ("Image", null, typeof (RectTransform), typeof (Image));
		}

		static void Credits ()
		{
			GameObject panel = Obj ("ScrollingCredits", null, typeof (RectTransform));
			CreditsScreenScript credits = Obj ("Credits", null, typeof (CreditsScreenScript)).GetComponent<CreditsScreenScript> ();
			credits.creditsTextFile = Resources.Load<TextAsset> ("Credits/Credits");
			credits.QA_TextFile = Resources.Load<TextAsset> ("Credits/QA");
			credits.specialThanksTextFile = Resources.Load<TextAsset> ("Credits/SpecialThanks");
			// The cast holds because adding RectTransform replaced the panel's Transform, so
			// transform returns the RectTransform.
			credits.scrollingCreditsPanelRectTransform = (RectTransform)panel.transform;
			credits.individualCreditsPanel = Obj ("IndividualCredits", null, typeof (RectTransform));
			credits.individualCreditsPanel.transform.SetParent (panel.transform);
			// Each credit prefab holds a Name and a Positions Text as children.
			credits.individualCreditPrefab = Player.MakeAsset (() => {
				GameObject entry = Obj ("Credit", null, typeof (RectTransform));
				Obj ("Name", null, typeof (Text)).transform.SetParent (entry.transform);
				Obj ("Positions", null, typeof (Text)).transform.SetParent (entry.transform);
				return entry;
			});
			// There are two QA columns: the left one at index 0 and the right one at index 1.
			credits.QA_Texts = new[] { Obj ("QA Left", null, typeof (Text)).GetComponent<Text> (), Obj ("QA Right", null, typeof (Text)).GetComponent<Text> () };
			credits.specialThanksText = Obj ("Special Thanks", null, typeof (Text)).GetComponent<Text> ();
			credits.background = Obj ("Background", null, typeof (GUITexture)).GetComponent<GUITexture> ();
			// Both fields point at one and the same GUITexture component.
			credits.creditsTexture = credits.background;
		}

		static GameObject Camera ()
		{
			// The camera is tagged MainCamera and returned so a caller can add to it, as Battle
			// does with ScreenEffects.
			GameObject camera = Obj ("Main Camera", "MainCamera", typeof (Camera));
			camera.transform.position = new Vector3 (4.5f, 3.5f, -10f);
			return camera;
		}

		/// <summary>A new object with these components, each with blank art in its empty art fields.</summary>
		internal static GameObject Obj (string name, string tag, params Type[] components)
		{
			var g = new GameObject (name);
			// A null tag leaves the default tag in place.
			if (tag != null) g.tag = tag;
			foreach (Type t in components) {
				// Components are added in the given order. Fill runs after AddComponent, so a
				// component that AddComponent wakes at once sees its art fields still empty in
				// Awake.
				Component c = g.AddComponent (t);
				// Only components whose type comes from SoundManager's assembly get blank art;
				// other components keep their fields as they are.
				if (t.Assembly == typeof (SoundManager).Assembly) Fill (c);
			}
			return g;
		}

		internal static T Blank<T> (string name) where T : UnityEngine.Object
		{
			// T must be a type MakeArt can create with a public parameterless constructor, and the
			// new object takes the given name.
			return (T)MakeArt (typeof (T), name);
		}

		/// <summary>
		/// Field types are matched exactly, so Texture and Texture2D are both listed. A field of
		/// any other type, Material say, is left alone.
		/// </summary>
		static readonly Type[] art = { typeof (Texture), typeof (Texture2D), typeof (AudioClip), typeof (Sprite), typeof (GUISkin), typeof (Font) };

		/// <summary>Missing art is a blank placeholder: every empty art field gets one, every empty art array ten.</summary>
		static void Fill (object target)
		{
			// Only public instance fields are looked at; private inspector fields stay null.
			foreach (FieldInfo f in target.GetType ().GetFields (BindingFlags.Instance | BindingFlags.Public)) {
				Type t = f.FieldType;
				// An empty single field gets one blank named after the field.
				if (art.Contains (t) && f.GetValue (target) == null)
					f.SetValue (target, MakeArt (t, f.Name));
				else if (t.IsArray && art.Contains (t.GetElementType ()) && (f.GetValue (target) as Array)?.Length is null or 0) {
					Array a = Array.CreateInstance (t.GetElementType (), 10);
					for (int i = 0; i < 10; i++) a.SetValue (MakeArt (t.GetElementType (), f.Name + i), i);
					f.SetValue (target, a);
				} else if (t.IsClass && t.Assembly == typeof (SoundManager).Assembly && !typeof (Component).IsAssignableFrom (t) && f.GetValue (target) != null)
					Fill (f.GetValue (target));
			}
		}

		static object MakeArt (Type t, string name)
		{
			var o = (UnityEngine.Object)Activator.CreateInstance (t);
			o.name = name;
			// Textures report 1024 by 768 and clips a length of 60. Sprites, fonts and skins carry
			// only their name.
			if (o is Texture texture) { texture.width = 1024; texture.height = 768; }
			if (o is AudioClip clip) clip.length = 60;
			return o;
		}
	}
}
