// Stand-in for Unity's Screen: a 1280x720 landscape phone screen the host may resize or turn.
namespace UnityEngine
{
	public static class Screen
	{
		static int screenWidth = 1280;
		static int screenHeight = 720;

		public static int width { get { return screenWidth; } }
		public static int height { get { return screenHeight; } }
		public static float dpi { get { return 320f; } }

		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;

		public static Resolution currentResolution
		{
			get
			{
				Resolution r = new Resolution();
				r.width = screenWidth;
				r.height = screenHeight;
				r.refreshRate = 60;
				return r;
			}
		}

		/// <summary>
		/// Applies at once and ignores fullscreen; Unity switches resolution only when the current
		/// frame ends.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			screenWidth = width;
			screenHeight = height;
		}

		internal static void Reset()
		{
			screenWidth = 1280;
			screenHeight = 720;
			orientation = ScreenOrientation.LandscapeLeft;
			sleepTimeout = SleepTimeout.SystemSetting;
		}
	}
}
