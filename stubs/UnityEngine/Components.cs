// Stand-in for the Unity engine (not Unity's code): state holders the scripts set and read back (renderers, materials,
// art, text, animators, audio, particles, 2D bodies), written from what the game's scripts call. Nothing is drawn or played:
// the host prints what they hold.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		public static Shader Find (string name) { return new Shader { name = name }; }
	}

	public class Texture : Object
	{
		public virtual int width { get; set; } = 64;
		public virtual int height { get; set; } = 64;
	}

	public class Texture2D : Texture { }

	public class RenderTexture : Texture { }

	public class Sprite : Object
	{
		public Texture2D texture = new Texture2D ();
	}

	public class Material : Object
	{
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture> ();

		public Color color = Color.white;
		public Shader shader;

		public void SetColor (string property, Color value)
		{
			if (property == "_Color") color = value;
		}

		public void SetTexture (string property, Texture texture) { textures [property] = texture; }
	}

	public class Renderer : Component
	{
		Material mat;

		public bool enabled = true;
		public string sortingLayerName = "Default";
		public int sortingOrder;
		public Vector3 size = Vector3.one;

		/// <summary>Each renderer has its own material, made the first time a script asks, as Unity does.</summary>
		public Material material {
			get { return mat ?? (mat = new Material ()); }
			set { mat = value; }
		}

		public Bounds bounds { get { return new Bounds (transform.position, Vector3.Scale (transform.lossyScale, size)); } }
	}

	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
		public Font font;
		public int fontSize;
	}

	public class Font : Object
	{
		public Material material = new Material ();
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Color color = Color.gray;
		public Rect pixelInset;
	}

	public class Animator : Behaviour
	{
		/// <summary>Every trigger set, in order, and the bools as they stand.</summary>
		public readonly List<string> triggers = new List<string> ();
		public readonly Dictionary<string, bool> bools = new Dictionary<string, bool> ();

		public float speed = 1;

		public void SetTrigger (string name) { triggers.Add (name); }
		public void SetBool (string name, bool value) { bools [name] = value; }
	}

	public class AudioClip : Object
	{
		public float length = 1f;
	}

	public class AudioSource : Behaviour
	{
		/// <summary>Every clip started, by Play or PlayOneShot, for the host to print; marked where the source is muted.</summary>
		public static readonly List<string> started = new List<string> ();

		float endsAt;

		public AudioClip clip;
		public bool mute;
		public float volume = 1;

		public bool isPlaying { get { return clip != null && Time.realtimeSinceStartup < endsAt; } }

		public void Play ()
		{
			if (clip == null) return;
			endsAt = Time.realtimeSinceStartup + clip.length;
			Started (clip);
		}

		public void PlayOneShot (AudioClip clip)
		{
			if (clip != null) Started (clip);
		}

		void Started (AudioClip clip) { started.Add (name + ": " + clip.name + (mute ? " (muted)" : "")); }

		public void PlayOneShot (AudioClip clip, float volumeScale) { PlayOneShot (clip); }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public float startSize = 1;

		public void Play (bool withChildren)
		{
			foreach (ParticleSystem p in withChildren ? GetComponentsInChildren<ParticleSystem> () : new[] { this }) p.isPlaying = true;
		}

		public void Stop (bool withChildren)
		{
			foreach (ParticleSystem p in withChildren ? GetComponentsInChildren<ParticleSystem> (true) : new[] { this }) p.isPlaying = false;
		}
	}

	public class ParticleEmitter : Component
	{
		public bool emit;

		/// <summary>Nothing is drawn, so a burst leaves no trace.</summary>
		public void Emit () { }
	}

	public enum ForceMode2D { Force, Impulse }

	/// <summary>Moved under gravity and its pushes in each fixed step; asleep, it holds still.</summary>
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		bool asleep;

		public void AddForce (Vector2 force, ForceMode2D mode)
		{
			velocity += mode == ForceMode2D.Impulse ? force : force * Time.fixedDeltaTime;
		}

		public void Sleep ()
		{
			velocity = Vector2.zero;
			asleep = true;
		}

		public void WakeUp () { asleep = false; }

		internal void Simulate (float dt)
		{
			if (asleep) return;
			velocity += new Vector2 (0, -9.81f * dt);
			transform.position += (Vector3)(velocity * dt);
		}
	}
}
