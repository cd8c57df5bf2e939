// Stand-in for the PlayerPrefsX helper: bools and longs kept in PlayerPrefs (a bool as the int 0 or 1, a long as its decimal text).
using System.Globalization;
using UnityEngine;

public static class PlayerPrefsX
{
	public static bool GetBool(string name)
	{
		return GetBool(name, false);
	}

	public static bool GetBool(string name, bool defaultValue)
	{
		if (!PlayerPrefs.HasKey(name))
			return defaultValue;
		return PlayerPrefs.GetInt(name) == 1;
	}

	public static void SetBool(string name, bool value)
	{
		PlayerPrefs.SetInt(name, value ? 1 : 0);
	}

	public static long GetLong(string key, long defaultValue)
	{
		long value;
		if (PlayerPrefs.HasKey(key) && long.TryParse(PlayerPrefs.GetString(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
			return value;
		return defaultValue;
	}

	public static void SetLong(string key, long value)
	{
		PlayerPrefs.SetString(key, value.ToString(CultureInfo.InvariantCulture));
	}
}
