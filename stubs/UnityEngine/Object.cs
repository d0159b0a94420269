// Stand-in for the Unity engine (not Unity's code): Object, with Instantiate, Destroy and the destroyed-is-null rule,
// written from what the game's scripts call.
using System;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		static int nextId = 1;
		internal bool destroyed;
		int id = nextId++;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool IsNull (Object o) { return ReferenceEquals (o, null) || o.destroyed; }

		public static bool operator == (Object a, Object b)
		{
			if (IsNull (a) || IsNull (b)) return IsNull (a) && IsNull (b);
			return ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b) { return !(a == b); }

		public static implicit operator bool (Object o) { return !IsNull (o); }

		public override bool Equals (object other) { return other is Object o ? this == o : other == null && IsNull (this); }

		public override int GetHashCode () { return id; }

		/// <summary>
		/// Unity's ToString gives the name followed by the type in parentheses; this stub gives
		/// only the name.
		/// </summary>
		public override string ToString () { return name; }

		public static void Destroy (Object obj) { Destroy (obj, 0f); }

		public static void Destroy (Object obj, float delay)
		{
			if (IsNull (obj)) return;
			Player.DestroyLater (obj, delay);
		}

		public static void DontDestroyOnLoad (Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			// Unity applies this only to root objects and warns otherwise; this stub marks the
			// root of whatever object it is given.
			if (go != null) go.transform.root.gameObject.keptOnLoad = true;
		}

		public static T Instantiate<T> (T original) where T : Object { return (T)Instantiate ((Object)original); }

		public static Object Instantiate (Object original) { return Instantiate (original, null); }

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			return Instantiate (original, go => { go.transform.position = position; go.transform.rotation = rotation; });
		}

		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)Instantiate ((Object)original, position, rotation);
		}

		static Object Instantiate (Object original, Action<GameObject> place)
		{
			if (original is GameObject prefab) {
				GameObject copy = prefab.Copy (null);
				place?.Invoke (copy);
				copy.AwakeAll ();
				return copy;
			}
			if (original is Component c) {
				GameObject copy = c.gameObject.Copy (null);
				place?.Invoke (copy);
				copy.AwakeAll ();
				return copy.GetComponent (c.GetType ());
			}
			Object clone = (Object)original.MemberwiseClone ();
			clone.id = nextId++;
			return clone;
		}

		public static Object[] FindObjectsOfType (Type type)
		{
			return Player.ActiveObjects ().SelectMany (g => g.components).Where (type.IsInstanceOfType).Cast<Object> ().ToArray ();
		}
	}

	[AttributeUsage (AttributeTargets.Field)]
	public class SerializeField : Attribute { }
}
