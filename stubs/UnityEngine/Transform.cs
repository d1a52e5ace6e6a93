// Stand-in for Unity's Transform and RectTransform: a parent/child hierarchy with local position,
// rotation (a real quaternion, Euler angles in Unity's Z, X, Y order) and scale.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		Vector3 localPos;
		Quaternion localRot = Quaternion.identity;
		Vector3 scale = new Vector3(1f, 1f, 1f);

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Vector3 localScale { get { return scale; } set { scale = value; } }
		public int childCount { get { return children.Count; } }

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				// Only position and rotation keep their world values here, whereas Unity also
				// adjusts localScale so that the world scale stays the same.
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		/// <summary>
		/// Private here, unlike Unity's public, read-only lossyScale.
		/// </summary>
		Vector3 lossyScale
		{
			get
			{
				Vector3 s = parentTransform == null ? new Vector3(1f, 1f, 1f) : parentTransform.lossyScale;
				return new Vector3(s.x * scale.x, s.y * scale.y, s.z * scale.z);
			}
		}

		public Vector3 position
		{
			get { return parentTransform == null ? localPos : parentTransform.TransformPoint(localPos); }
			set { localPos = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		/// <summary>
		/// Internal here, unlike Unity, where rotation is public.
		/// </summary>
		internal Quaternion rotation
		{
			get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
			set { localRot = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRot.eulerAngles; } set { localRot = Quaternion.Euler(value); } }

		public Vector3 forward { get { return rotation * new Vector3(0f, 0f, 1f); } }
		public Vector3 up { get { return rotation * new Vector3(0f, 1f, 0f); } }
		public Vector3 right { get { return rotation * new Vector3(1f, 0f, 0f); } }

		internal Vector3 Scaled(Vector3 v)
		{
			Vector3 s = lossyScale;
			return new Vector3(v.x * s.x, v.y * s.y, v.z * s.z);
		}

		/// <summary>
		/// Internal here, as is InverseTransformPoint, unlike Unity, where both are public.
		/// </summary>
		internal Vector3 TransformPoint(Vector3 local) { return position + rotation * Scaled(local); }

		internal Vector3 InverseTransformPoint(Vector3 world)
		{
			Vector3 v = Quaternion.Inverse(rotation) * (world - position);
			Vector3 s = lossyScale;
			return new Vector3(v.x / s.x, v.y / s.y, v.z / s.z);
		}

		public Transform GetChild(int index) { return children[index]; }

		public Transform FindChild(string name) { return Find(name); }

		public Transform Find(string path)
		{
			Transform current = this;
			foreach (string part in path.Split('/'))
			{
				Transform next = null;
				foreach (Transform child in current.children)
					if (child.name == part && !child.destroyed) { next = child; break; }
				if (next == null) return null;
				current = next;
			}
			return current;
		}

		internal void TakeOver(Transform old)
		{
			localPos = old.localPos;
			localRot = old.localRot;
			scale = old.scale;
			parentTransform = old.parentTransform;
			if (parentTransform != null) parentTransform.children[parentTransform.children.IndexOf(old)] = this;
			children.AddRange(old.children);
			foreach (Transform child in children) child.parentTransform = this;
		}

		internal void CopyPose(Transform source, Transform newParent)
		{
			parentTransform = newParent;
			if (newParent != null) newParent.children.Add(this);
			localPos = source.localPos;
			localRot = source.localRot;
			scale = source.scale;
			RectTransform rect = this as RectTransform;
			if (rect != null) rect.anchoredPosition = ((RectTransform)source).anchoredPosition;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition { get; set; }
	}
}
