// Stand-in for Unity's Random: a seedable generator; integer ranges exclude max, float ranges and value include both ends.
namespace UnityEngine
{
	public static class Random
	{
		static int currentSeed = System.Environment.TickCount;
		static System.Random rng = new System.Random(currentSeed);

		public static int seed
		{
			get { return currentSeed; }
			set
			{
				currentSeed = value;
				rng = new System.Random(value);
			}
		}

		// 2^24 + 1 steps so that both 0 and 1 can come out, as in Unity.
		public static float value
		{
			get { return rng.Next(0, 0x1000001) / 16777216f; }
		}

		public static float Range(float min, float max)
		{
			return min + (max - min) * value;
		}

		public static int Range(int min, int max)
		{
			if (min < max)
				return (int)(min + rng.NextInt64((long)max - min));
			if (min > max)
				return (int)(min - rng.NextInt64((long)min - max));
			return min;
		}
	}
}
