// Stand-in for the Unity engine (not Unity's code): RectTransform and the UI components the scripts use
// (Button, Text, Image, LayoutUtility), written from their callers. A button is pressed by the host.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class RectTransform : Transform
	{
		public Vector2 sizeDelta = new Vector2 (100, 100);
		public Vector2 anchoredPosition, offsetMin, offsetMax, anchorMin, anchorMax;
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction ();

	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction> ();

		public void AddListener (UnityAction action) { listeners.Add (action); }

		public void Invoke () { foreach (UnityAction a in listeners.ToArray ()) a (); }
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = "";
		public Font font;
		public int fontSize = 14;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class Button : Behaviour
	{
		public class ButtonClickedEvent : Events.UnityEvent { }

		public ButtonClickedEvent onClick = new ButtonClickedEvent ();
		public bool interactable = true;
	}

	public static class LayoutUtility
	{
		/// <summary>The height of the element's active children stacked, as a vertical layout would lay them out.</summary>
		public static float GetPreferredHeight (RectTransform rect)
		{
			return rect.children.OfType<RectTransform> ().Where (c => c.gameObject.activeSelf).Sum (c => c.sizeDelta.y);
		}
	}
}
namespace UnityEngine.SocialPlatforms { internal static class Namespace { } }
