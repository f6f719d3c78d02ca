// Stand-in for UnityEngine.Rect and UnityEngine.Bounds (Unity 4 engine API).
using System.Globalization;

namespace UnityEngine
{
	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height);
		}
	}

	public struct Bounds
	{
		Vector3 c, ext;

		public Bounds(Vector3 center, Vector3 size) { c = center; ext = size * 0.5f; }

		public Vector3 center { get { return c; } set { c = value; } }
		public Vector3 size { get { return ext * 2f; } set { ext = value * 0.5f; } }
		public Vector3 min { get { return c - ext; } }
		public Vector3 max { get { return c + ext; } }

		public bool Contains(Vector3 p)
		{
			Vector3 lo = min, hi = max;
			return p.x >= lo.x && p.x <= hi.x && p.y >= lo.y && p.y <= hi.y && p.z >= lo.z && p.z <= hi.z;
		}

		public bool Intersects(Bounds o)
		{
			Vector3 lo = min, hi = max, olo = o.min, ohi = o.max;
			return lo.x <= ohi.x && hi.x >= olo.x && lo.y <= ohi.y && hi.y >= olo.y && lo.z <= ohi.z && hi.z >= olo.z;
		}

		public void Encapsulate(Vector3 p)
		{
			Vector3 lo = Vector3.Min(min, p), hi = Vector3.Max(max, p);
			c = (lo + hi) * 0.5f;
			ext = (hi - lo) * 0.5f;
		}

		public override string ToString()
		{
			return "Center: " + c + ", Extents: " + ext;
		}
	}
}
