// Stand-in for the engine's Random (UnityEngine): one shared seeded generator; InitState(seed) makes the sequence repeatable.
using System;

namespace UnityEngine
{
	public static class Random
	{
		private static System.Random s_Rng = new System.Random();
		private const int kSteps = 1 << 24;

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

		public static Vector2 insideUnitCircle
		{
			get
			{
				float ang = (float)(s_Rng.NextDouble() * Math.PI * 2.0);
				float rad = (float)Math.Sqrt(value);
				return new Vector2((float)Math.Cos(ang) * rad, (float)Math.Sin(ang) * rad);
			}
		}

		public static Vector3 onUnitSphere
		{
			get
			{
				float z = Range(-1f, 1f);
				float ang = (float)(s_Rng.NextDouble() * Math.PI * 2.0);
				float rad = (float)Math.Sqrt(Math.Max(0f, 1f - z * z));
				return new Vector3((float)Math.Cos(ang) * rad, (float)Math.Sin(ang) * rad, z);
			}
		}

		public static Vector3 insideUnitSphere
		{
			get { return onUnitSphere * (float)Math.Pow(value, 1.0 / 3.0); }
		}

		// 一様な向き
		public static Quaternion rotation
		{
			get
			{
				double u1 = s_Rng.NextDouble(), u2 = s_Rng.NextDouble() * Math.PI * 2.0, u3 = s_Rng.NextDouble() * Math.PI * 2.0;
				double a = Math.Sqrt(1.0 - u1), b = Math.Sqrt(u1);
				return new Quaternion((float)(a * Math.Sin(u2)), (float)(a * Math.Cos(u2)), (float)(b * Math.Sin(u3)), (float)(b * Math.Cos(u3)));
			}
		}

		public static Quaternion rotationUniform { get { return rotation; } }
	}
}
