// Stand-in for the Unity engine (not Unity's code): the Transform hierarchy, written from what the game's scripts call.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform> ();
		Transform parentTransform;

		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent {
			get { return parentTransform; }
			set { SetParent (value, true); }
		}

		public void SetParent (Transform newParent) { SetParent (newParent, true); }

		public void SetParent (Transform newParent, bool worldPositionStays)
		{
			Vector3 pos = position;
			Quaternion rot = rotation;
			bool wasActive = gameObject.activeInHierarchy;
			parentTransform?.children.Remove (this);
			parentTransform = newParent;
			newParent?.children.Add (this);
			// Only position and rotation are restored here; with worldPositionStays, Unity also
			// adjusts localScale so the world scale stays, which this stub does not.
			if (worldPositionStays) {
				position = pos;
				rotation = rot;
			}
			if (wasActive != gameObject.activeInHierarchy) Player.ActiveChanged (gameObject, !wasActive);
		}

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

		public Transform GetChild (int index) { return children [index]; }

		public Transform Find (string name)
		{
			Transform t = this;
			foreach (string part in name.Split ('/')) {
				t = t.children.Find (c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}

		public Transform FindChild (string name) { return Find (name); }

		public IEnumerator GetEnumerator () { return children.ToArray ().GetEnumerator (); }

		public Vector3 lossyScale {
			get { return parentTransform == null ? localScale : Vector3.Scale (parentTransform.lossyScale, localScale); }
		}

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.TransformPoint (localPosition); }
			set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint (value); }
		}

		public Quaternion rotation {
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse (parentTransform.rotation) * value; }
		}

		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler (value); } }

		public Vector3 TransformPoint (Vector3 p) { return position + rotation * Vector3.Scale (lossyScale, p); }

		public Vector3 InverseTransformPoint (Vector3 p)
		{
			Vector3 s = lossyScale;
			Vector3 d = Quaternion.Inverse (rotation) * (p - position);
			return new Vector3 (s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
		}

		/// <summary>Turns about the object's own axes.</summary>
		public void Rotate (Vector3 euler) { localRotation = localRotation * Quaternion.Euler (euler); }

		public void Rotate (float x, float y, float z) { Rotate (new Vector3 (x, y, z)); }

		/// <summary>Moves along the object's own axes.</summary>
		public void Translate (float x, float y, float z) { position += rotation * new Vector3 (x, y, z); }

		public void RotateAround (Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis (angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
	}
}
