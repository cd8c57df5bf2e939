// Stand-in for the Android DisplayMetrics helper: the values of the host's screen (160 dpi when the screen reports none).
using UnityEngine;

public static class DisplayMetricsAndroid
{
	static float dpi
	{
		get { return Screen.dpi > 0f ? Screen.dpi : 160f; }
	}

	public static float Density
	{
		get { return dpi / 160f; }
	}

	public static int DensityDPI
	{
		get { return (int)dpi; }
	}

	public static float ScaledDensity
	{
		get { return Density; }
	}

	public static int WidthPixels
	{
		get { return Screen.width; }
	}

	public static int HeightPixels
	{
		get { return Screen.height; }
	}

	public static float XDPI
	{
		get { return dpi; }
	}

	public static float YDPI
	{
		get { return dpi; }
	}
}
