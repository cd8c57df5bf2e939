// Stand-in for Unity's Time: simulated time that passes only as the host runs frames.
namespace UnityEngine
{
	public static class Time
	{
		internal static float step = 1f / 30f;
		static float scale = 1f;

		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float unscaledTime { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }
		public static int frameCount { get; internal set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		/// <summary>
		/// Unity averages deltaTime over recent frames; this stub returns it unsmoothed.
		/// </summary>
		public static float smoothDeltaTime { get { return deltaTime; } }
		internal static float levelLoadTime;

		public static float timeScale
		{
			get { return scale; }
			set { scale = value < 0f ? 0f : value; }
		}

		internal static void Advance()
		{
			frameCount++;
			unscaledDeltaTime = step;
			unscaledTime += step;
			realtimeSinceStartup += step;
			deltaTime = step * scale;
			time += deltaTime;
		}

		internal static void Reset()
		{
			time = deltaTime = unscaledDeltaTime = unscaledTime = realtimeSinceStartup = levelLoadTime = 0f;
			frameCount = 0;
			scale = 1f;
		}
	}
}
