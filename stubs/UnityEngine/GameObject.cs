// Stand-in for the Unity engine (not Unity's code): GameObject, Component, Behaviour and MonoBehaviour,
// written from what the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool keptOnLoad;
		internal bool isAsset;
		bool active = true;

		/// <summary>
		/// Any string can be set as a tag in this stub; Unity throws when the tag is not defined in
		/// the project.
		/// </summary>
		public string tag = "Untagged";
		public int layer;

		public GameObject () : this ("New Game Object") { }

		public GameObject (string name)
		{
			this.name = name;
			isAsset = Player.makingAssets;
			components.Add (new Transform ());
			components [0].owner = this;
			if (!isAsset) Player.all.Add (this);
		}

		public GameObject (string name, params Type[] types) : this (name)
		{
			foreach (Type t in types) AddComponent (t);
		}

		public GameObject gameObject { get { return this; } }

		public Transform transform { get { return (Transform)components [0]; } }

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy {
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			if (active == value) return;
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy) Player.ActiveChanged (this, !was);
		}

		public T AddComponent<T> () where T : Component { return (T)AddComponent (typeof (T)); }

		public Component AddComponent (Type type)
		{
			if (type == typeof (RectTransform) && !(transform is RectTransform)) {
				var rect = new RectTransform { owner = this, localPosition = transform.localPosition, localScale = transform.localScale };
				Transform parent = transform.parent;
				transform.SetParent (null, false);
				components [0] = rect;
				rect.SetParent (parent, false);
				return rect;
			}
			Component c = (Component)Activator.CreateInstance (type, true);
			c.owner = this;
			components.Add (c);
			if (!isAsset && !Player.building && activeInHierarchy) Player.Wake (c);
			return c;
		}

		public T GetComponent<T> () { return (T)(object)GetComponent (typeof (T)); }

		public Component GetComponent (Type type) { return components.FirstOrDefault (c => !c.destroyed && type.IsInstanceOfType (c)); }

		public T[] GetComponents<T> () { return components.Where (c => !c.destroyed).OfType<T> ().ToArray (); }

		public T[] GetComponentsInChildren<T> () { return GetComponentsInChildren<T> (false); }

		public T[] GetComponentsInChildren<T> (bool includeInactive)
		{
			return Tree ().Where (g => includeInactive || g.activeInHierarchy).SelectMany (g => g.GetComponents<T> ()).ToArray ();
		}

		public void SendMessage (string method) { foreach (Component c in components.ToArray ()) Player.Send (c, method); }

		internal IEnumerable<GameObject> Tree ()
		{
			yield return this;
			foreach (Transform child in transform.children.ToArray ())
				foreach (GameObject g in child.gameObject.Tree ())
					yield return g;
		}

		public static GameObject Find (string name)
		{
			string[] path = name.Trim ('/').Split ('/');
			foreach (GameObject g in Player.ActiveObjects ()) {
				if (g.name != path [path.Length - 1]) continue;
				Transform t = g.transform;
				bool fits = true;
				for (int i = path.Length - 2; i >= 0 && fits; i--) {
					t = t.parent;
					fits = t != null && t.name == path [i];
				}
				if (fits) return g;
			}
			return null;
		}

		/// <summary>
		/// An undefined tag gives null here; Unity throws instead.
		/// </summary>
		public static GameObject FindGameObjectWithTag (string tag) { return FindGameObjectsWithTag (tag).FirstOrDefault (); }

		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			return Player.ActiveObjects ().Where (g => g.tag == tag).ToArray ();
		}

		// A deep copy of this object and its children: components with their field values, references inside the copy
		// pointing at the copy, as an instantiated prefab does.
		internal GameObject Copy (Transform parent)
		{
			var map = new Dictionary<Object, Object> ();
			GameObject root = CopyTree (parent, map);
			root.name = name + "(Clone)";
			foreach (var pair in map)
				if (pair.Key is Component from && !(from is Transform))
					CopyFields (from, (Component)pair.Value, map);
			return root;
		}

		GameObject CopyTree (Transform parent, Dictionary<Object, Object> map)
		{
			bool assets = Player.makingAssets;
			Player.makingAssets = false;
			var copy = new GameObject (name) { tag = tag, layer = layer, active = active };
			Player.makingAssets = assets;
			map [this] = copy;
			if (transform is RectTransform) copy.AddComponent (typeof (RectTransform));
			Transform t = copy.transform;
			t.localPosition = transform.localPosition;
			t.localRotation = transform.localRotation;
			t.localScale = transform.localScale;
			map [transform] = t;
			if (parent != null) t.SetParent (parent, false);
			foreach (Component c in components.Skip (1)) {
				Component n = (Component)Activator.CreateInstance (c.GetType (), true);
				n.owner = copy;
				copy.components.Add (n);
				map [c] = n;
			}
			foreach (Transform child in transform.children)
				child.gameObject.CopyTree (t, map);
			return copy;
		}

		static void CopyFields (object from, object to, Dictionary<Object, Object> map)
		{
			// Every field, public or private, serialized or not, is copied here; Unity's
			// Instantiate copies only serialized fields.
			for (Type t = from.GetType (); t != null && t != typeof (Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue (to, CopyValue (f.GetValue (from), map));
		}

		static object CopyValue (object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return map.TryGetValue (o, out Object mapped) ? mapped : o;
			// A UnityEvent in a copy starts with no listeners here; Unity keeps its persistent
			// listeners and drops only those added by AddListener.
			if (value is Events.UnityEvent) return Activator.CreateInstance (value.GetType ());
			if (value is Array a) {
				Array copy = (Array)a.Clone ();
				for (int i = 0; i < copy.Length; i++) copy.SetValue (CopyValue (copy.GetValue (i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType ().IsGenericType) {
				IList copy = (IList)Activator.CreateInstance (value.GetType ());
				foreach (object item in list) copy.Add (CopyValue (item, map));
				return copy;
			}
			// Any other object, such as a plain class instance or a dictionary, is shared with the
			// original here; Unity deep-copies serializable class fields.
			return value;
		}

		internal void AwakeAll ()
		{
			foreach (GameObject g in Tree ())
				if (g.activeInHierarchy)
					foreach (Component c in g.components.ToArray ()) Player.Wake (c);
		}
	}

	public class Component : Object
	{
		internal GameObject owner;
		internal bool awoken, started;

		public GameObject gameObject { get { return owner; } }

		public Transform transform { get { return owner.transform; } }

		public string tag { get { return owner.tag; } set { owner.tag = value; } }

		public override string name { get { return owner.name; } set { owner.name = value; } }

		public T GetComponent<T> () { return owner.GetComponent<T> (); }

		public Component GetComponent (Type type) { return owner.GetComponent (type); }

		public T[] GetComponents<T> () { return owner.GetComponents<T> (); }

		public T[] GetComponentsInChildren<T> () { return owner.GetComponentsInChildren<T> (); }

		public T[] GetComponentsInChildren<T> (bool includeInactive) { return owner.GetComponentsInChildren<T> (includeInactive); }
		public void SendMessage (string method) { owner.SendMessage (method); }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled {
			get { return isEnabled; }
			set {
				if (isEnabled == value) return;
				isEnabled = value;
				if (awoken && gameObject.activeInHierarchy) Player.Send (this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal readonly List<Coroutine> coroutines = new List<Coroutine> ();

		public Coroutine StartCoroutine (IEnumerator routine)
		{
			var c = new Coroutine (this, routine);
			coroutines.Add (c);
			Player.coroutines.Add (c);
			c.Step ();
			return c;
		}

		public void StopAllCoroutines ()
		{
			foreach (Coroutine c in coroutines.ToArray ()) c.Stop ();
		}

		/// <summary>
		/// Invoke runs as a coroutine here, so StopAllCoroutines also cancels it; in Unity only
		/// CancelInvoke does.
		/// </summary>
		public void Invoke (string method, float delay) { StartCoroutine (InvokeLater (method, delay)); }

		IEnumerator InvokeLater (string method, float delay)
		{
			yield return new WaitForSeconds (delay);
			Player.Send (this, method);
		}

		public static void print (object message) { Debug.Log (message); }
	}

	public class ScriptableObject : Object
	{
	}
}
