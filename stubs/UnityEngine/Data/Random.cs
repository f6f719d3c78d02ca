// Stand-in for UnityEngine.Random (Unity 4 engine API): seeded from the clock, or by the host.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random rng = new System.Random();

		internal static void Seed(int seed) { rng = new System.Random(seed); }
		internal static void SeedFromClock() { rng = new System.Random(); }

		// A float in [0, 1], both ends included.
		static float value { get { return (float)(rng.Next() / (double)(int.MaxValue - 1)); } }

		// Both ends included.
		public static float Range(float min, float max) { return min + (max - min) * value; }

		// max excluded; with max below min the range is (max, min].
		public static int Range(int min, int max)
		{
			if (min < max) return min + rng.Next(max - min);
			if (min > max) return min - rng.Next(min - max);
			return min;
		}
	}
}
