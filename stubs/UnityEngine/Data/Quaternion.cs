// Stand-in for UnityEngine.Quaternion (Unity 4 engine API): kept as Euler angles, turns no points.
using System.Globalization;

namespace UnityEngine
{
	public struct Quaternion
	{
		Vector3 angles;

		public static Quaternion identity { get { return new Quaternion(); } }

		public static Quaternion Euler(Vector3 euler)
		{
			Quaternion q = new Quaternion();
			q.angles = new Vector3(Mathf.Repeat(euler.x, 360f), Mathf.Repeat(euler.y, 360f), Mathf.Repeat(euler.z, 360f));
			return q;
		}
		public static Quaternion Euler(float x, float y, float z) { return Euler(new Vector3(x, y, z)); }

		public Vector3 eulerAngles
		{
			get { return angles; }
			set { this = Euler(value); }
		}

		/// <summary>
		/// Compares wrapped angle triples, so (180, 0, 0) and (0, 180, 180), one rotation, are
		/// unequal here; Unity's == finds them equal.
		/// </summary>
		public static bool operator ==(Quaternion a, Quaternion b) { return a.angles == b.angles; }
		public static bool operator !=(Quaternion a, Quaternion b) { return !(a == b); }
		public override bool Equals(object o) { return o is Quaternion && ((Quaternion)o).angles.Equals(angles); }
		public override int GetHashCode() { return angles.GetHashCode(); }

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "Euler({0:F1}, {1:F1}, {2:F1})", angles.x, angles.y, angles.z);
		}
	}
}
