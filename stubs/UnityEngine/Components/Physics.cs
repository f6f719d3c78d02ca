// Stand-in for UnityEngine.Collider, BoxCollider, Rigidbody, Physics and RaycastHit (Unity 4 engine API): boxes only.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		internal virtual Vector3 BoxCenter { get { return Vector3.zero; } }
		internal virtual Vector3 BoxSize { get { return Vector3.one; } }

		// The box (center, size) scaled by the object and placed at its transform; rotation is not applied.
		public Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale, size = Vector3.Scale(s, BoxSize);
				return new Bounds(transform.TransformPoint(BoxCenter),
					new Vector3(Math.Abs(size.x), Math.Abs(size.y), Math.Abs(size.z)));
			}
		}

		/// <summary>
		/// Only a Rigidbody on the collider's own object is found here. In Unity, a collider is
		/// also attached to a Rigidbody on one of its parents.
		/// </summary>
		public Rigidbody attachedRigidbody { get { return GetComponent<Rigidbody>(); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		internal override Vector3 BoxCenter { get { return center; } }
		internal override Vector3 BoxSize { get { return size; } }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity = Vector3.zero;
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class Physics
	{
		// Pairs (lower instance id first) that overlapped at the last step.
		static readonly Dictionary<long, Collider[]> overlapping = new Dictionary<long, Collider[]>();

		internal static void Reset() { overlapping.Clear(); }

		static List<Collider> Live()
		{
			List<Collider> r = new List<Collider>();
			foreach (Collider c in (Collider[])Object.FindObjectsOfType(typeof(Collider)))
				if (c.enabled) r.Add(c);
			return r;
		}

		static bool Alive(Collider c)
		{
			return c != null && c.enabled && c.gameObject != null && c.gameObject.activeInHierarchy;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			List<Collider> r = new List<Collider>();
			foreach (Collider c in Live())
			{
				Bounds b = c.bounds;
				Vector3 lo = b.min, hi = b.max;
				Vector3 near = new Vector3(Mathf.Clamp(position.x, lo.x, hi.x), Mathf.Clamp(position.y, lo.y, hi.y), Mathf.Clamp(position.z, lo.z, hi.z));
				if ((near - position).sqrMagnitude <= radius * radius) r.Add(c);
			}
			return r.ToArray();
		}

		// Boxes the ray starts inside are not hit. Nearest first.
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			Vector3 d = direction.normalized;
			foreach (Collider c in Live())
			{
				Bounds b = c.bounds;
				if (b.Contains(origin)) continue;
				float enter;
				if (!Enter(b, origin, d, out enter) || enter > distance) continue;
				RaycastHit h = new RaycastHit();
				h.collider = c;
				h.distance = enter;
				h.point = origin + d * enter;
				hits.Add(h);
			}
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits.ToArray();
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			RaycastHit[] hits = RaycastAll(origin, direction, distance);
			hitInfo = hits.Length > 0 ? hits[0] : new RaycastHit();
			return hits.Length > 0;
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			return Raycast(origin, direction, out hitInfo, float.PositiveInfinity);
		}

		// Slab test: the distance at which the ray enters the box.
		static bool Enter(Bounds b, Vector3 o, Vector3 d, out float enter)
		{
			float tMin = 0f, tMax = float.PositiveInfinity;
			Vector3 lo = b.min, hi = b.max;
			for (int i = 0; i < 3; i++)
			{
				float oi = i == 0 ? o.x : i == 1 ? o.y : o.z, di = i == 0 ? d.x : i == 1 ? d.y : d.z;
				float l = i == 0 ? lo.x : i == 1 ? lo.y : lo.z, h = i == 0 ? hi.x : i == 1 ? hi.y : hi.z;
				if (Math.Abs(di) < 1e-9f)
				{
					if (oi < l || oi > h) { enter = 0f; return false; }
					continue;
				}
				float t1 = (l - oi) / di, t2 = (h - oi) / di;
				if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
				tMin = Math.Max(tMin, t1);
				tMax = Math.Min(tMax, t2);
				if (tMin > tMax) { enter = 0f; return false; }
			}
			enter = tMin;
			return true;
		}

		// Once a frame after LateUpdate: rigidbodies move by their velocity, then trigger enter/stay/exit.
		internal static void Step()
		{
			// Bodies move by velocity alone, with no gravity, drag or collision response. In
			// Unity, a Rigidbody falls under gravity by default and is stopped by other colliders.
			foreach (Rigidbody rb in (Rigidbody[])Object.FindObjectsOfType(typeof(Rigidbody)))
				rb.transform.position = rb.transform.position + rb.velocity * Time.deltaTime;

			List<Collider> all = Live();
			Dictionary<long, Collider[]> now = new Dictionary<long, Collider[]>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					if (a.gameObject == b.gameObject) continue;
					// Only trigger pairs are tracked, and OnCollisionEnter, Stay or Exit is never
					// sent. Unity sends those when two solid colliders touch and one of them has a
					// Rigidbody.
					bool pair = (a.isTrigger && b.attachedRigidbody != null) || (b.isTrigger && a.attachedRigidbody != null);
					if (!pair || !a.bounds.Intersects(b.bounds)) continue;
					if (a.GetInstanceID() > b.GetInstanceID()) { Collider t = a; a = b; b = t; }
					now[((long)a.GetInstanceID() << 32) | (uint)b.GetInstanceID()] = new[] { a, b };
				}

			List<long> ended = new List<long>();
			foreach (long key in overlapping.Keys) if (!now.ContainsKey(key)) ended.Add(key);
			foreach (long key in ended)
			{
				Collider[] p = overlapping[key];
				overlapping.Remove(key);
				Send(p[0], "OnTriggerExit", p[1]);
				Send(p[1], "OnTriggerExit", p[0]);
			}
			foreach (KeyValuePair<long, Collider[]> kv in now)
			{
				string message = overlapping.ContainsKey(kv.Key) ? "OnTriggerStay" : "OnTriggerEnter";
				overlapping[kv.Key] = kv.Value;
				Send(kv.Value[0], message, kv.Value[1]);
				Send(kv.Value[1], message, kv.Value[0]);
			}
		}

		static void Send(Collider to, string message, Collider other)
		{
			if (Alive(to)) to.gameObject.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
		}
	}
}
