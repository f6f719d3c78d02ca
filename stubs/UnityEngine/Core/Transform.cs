// Stand-in for UnityEngine.Transform (Unity 4 engine API): rotation kept as angles, turning no points.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 localPos = Vector3.zero, localAngles = Vector3.zero, scale = Vector3.one;

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Vector3 localScale { get { return scale; } set { scale = value; } }
		public Vector3 localEulerAngles { get { return localAngles; } set { localAngles = Quaternion.Euler(value).eulerAngles; } }

		public Vector3 lossyScale
		{
			// Multiplies the scales axis by axis and leaves out the parent's rotation, so it
			// differs from Unity's lossyScale under a rotated parent with uneven scale.
			get { return parentTransform == null ? scale : Vector3.Scale(parentTransform.lossyScale, scale); }
		}
		public Vector3 position
		{
			get { return parentTransform == null ? localPos : parentTransform.TransformPoint(localPos); }
			set { localPos = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}
		public Vector3 eulerAngles
		{
			// Adds the parent's angles to its own, where Unity composes the rotations, so the two
			// differ once turns mix axes.
			get { return parentTransform == null ? localAngles : Quaternion.Euler(parentTransform.eulerAngles + localAngles).eulerAngles; }
			set { localEulerAngles = parentTransform == null ? value : value - parentTransform.eulerAngles; }
		}
		public Quaternion rotation { get { return Quaternion.Euler(eulerAngles); } set { eulerAngles = value.eulerAngles; } }

		// Points move and scale with the transform; its rotation does not turn them.
		public Vector3 TransformPoint(Vector3 p) { return position + Vector3.Scale(lossyScale, p); }
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale, d = p - position;
			return new Vector3(s.x == 0f ? 0f : d.x / s.x, s.y == 0f ? 0f : d.y / s.y, s.z == 0f ? 0f : d.z / s.z);
		}

		// A direction does turn with the angles (Unity's order: z, then x, then y).
		public Vector3 up
		{
			get
			{
			Vector3 v = Vector3.up;
			Vector3 a = eulerAngles * (Mathf.PI / 180f);
			float c = Mathf.Cos(a.z), s = Mathf.Sin(a.z);
			v = new Vector3(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
			c = Mathf.Cos(a.x); s = Mathf.Sin(a.x);
			v = new Vector3(v.x, v.y * c - v.z * s, v.y * s + v.z * c);
			c = Mathf.Cos(a.y); s = Mathf.Sin(a.y);
			return new Vector3(v.x * c + v.z * s, v.y, -v.x * s + v.z * c);
			}
		}

		/// <summary>
		/// Adds to the local angles, where Unity turns about the object's own axes; they agree only
		/// for a turn about one axis.
		/// </summary>
		public void Rotate(Vector3 eulers) { localEulerAngles = localAngles + eulers; }
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }

		public Transform root { get { Transform t = this; while (t.parentTransform != null) t = t.parentTransform; return t; } }

		// Direct children (or a "a/b" path below them), active or not.
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.children) if (c.gameObject.name == part) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}

		// Setting the parent keeps the world position, angles and scale.
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (value == parentTransform) return;
				for (Transform t = value; t != null; t = t.parentTransform) if (t == this) return;
				Vector3 pos = position, angles = eulerAngles, world = lossyScale;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = pos;
				eulerAngles = angles;
				Vector3 ps = value == null ? Vector3.one : value.lossyScale;
				scale = new Vector3(ps.x == 0f ? world.x : world.x / ps.x, ps.y == 0f ? world.y : world.y / ps.y, ps.z == 0f ? world.z : world.z / ps.z);
				Engine.Refresh(gameObject);
			}
		}
	}
}
