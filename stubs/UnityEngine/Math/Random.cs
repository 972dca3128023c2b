// Stand-in for the engine's Random (UnityEngine): one shared seeded generator; InitState(seed) makes the sequence repeatable.
namespace UnityEngine
{
	public static class Random
	{
		private static System.Random s_Rng = new System.Random();
		private const int kSteps = 1 << 24;

		/// <summary>
		/// A seed repeats its sequence here, but the numbers are not the ones Unity's own generator
		/// gives for that seed.
		/// </summary>
		public static void InitState(int seed) { s_Rng = new System.Random(seed); }

		// 0..1（1も含む）
		public static float value { get { return s_Rng.Next(0, kSteps + 1) / (float)kSteps; } }

		// floatは最大値も含む
		public static float Range(float minInclusive, float maxInclusive)
		{
			return minInclusive + (maxInclusive - minInclusive) * value;
		}

		// intは最大値を含まない（同じならmin）
		public static int Range(int minInclusive, int maxExclusive)
		{
			if (minInclusive == maxExclusive) return minInclusive;
			if (minInclusive < maxExclusive) return minInclusive + (int)NextLong((long)maxExclusive - minInclusive);
			return minInclusive - (int)NextLong((long)minInclusive - maxExclusive);
		}

		private static long NextLong(long range)
		{
			return range <= int.MaxValue ? s_Rng.Next((int)range) : (long)(s_Rng.NextDouble() * range);
		}
	}
}
