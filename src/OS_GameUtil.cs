using System.Collections;
/// <summary>
/// Game-wide questions: which mode is playing, whether the tutorial should run, unit levels.
/// </summary>
public static class OS_GameUtil
{
	// Same key OS_PlayerCoachManager keeps the TUTORIAL_FINISHED preference under.
	private const string kTutorialFinished = "DF_OS_USERPREF_TUTORIAL_FINISHED";

	public static bool isRun()
	{
		return OS_TeamManager.instance != null && OS_TeamManager.instance.shouldStartRunMode();
	}

	public static bool isSurvival()
	{
		return OS_TeamManager.instance != null && OS_TeamManager.instance.shouldStartSurvivalMode();
	}

	public static bool isTutorial()
	{
		return OS_TutorialController.instance != null;
	}

	public static bool shouldStartTutorial()
	{
		return !PlayerPrefsX.GetBool(kTutorialFinished, false);
	}

	// The next start opens the tutorial again.
	public static void setShouldStartTutorial()
	{
		PlayerPrefsX.SetBool(kTutorialFinished, false);
	}

	public static bool hasCommander()
	{
		return OS_PlayerData.instance != null && OS_PlayerData.instance.inventoryCommanders != null && OS_PlayerData.instance.inventoryCommanders.Length > 0;
	}

	/// <summary>
	/// The mean of the five stat levels, e.g. 2, 2, 3, 3, 5 give 3.
	/// </summary>
	public static float getOverallLevel(OS_UnitLevel level)
	{
		return (level.aAttackPowerLevel + level.aMovingSpeedLevel + level.aDeffenseLevel + level.aAttackRangeLevel + level.aFireSpeedLevel) / 5f;
	}

	/// <summary>
	/// The name of an upgrade category; a unit may name it its own way (a medic's attack power is
	/// healing), under "UPGRADE_CATEGORY_&lt;category&gt;_&lt;unit&gt;".
	/// </summary>
	public static string getUpgradeCategoryName(string unit_id, string category)
	{
		string key = "UPGRADE_CATEGORY_" + category + "_" + unit_id;
		string name = TextManager.GetText(key);
		if (string.IsNullOrEmpty(name) || name.Equals(key))
		{
			name = TextManager.GetText("UPGRADE_CATEGORY_" + category);
		}
		return name;
	}

	// A field of a level-data row as text, or the fallback when the row lacks it.
	public static string text(Hashtable row, string key, string fallback)
	{
		return row[key] != null ? row[key].ToString() : fallback;
	}

	// A level-data list of numbers (strings or numbers) as floats; none when the row lacks it.
	public static float[] toFloats(object raw)
	{
		ArrayList list = raw as ArrayList;
		if (list == null)
		{
			return new float[0];
		}
		float[] values = new float[list.Count];
		for (int i = 0; i < list.Count; i++)
		{
			values[i] = float.Parse(list[i].ToString());
		}
		return values;
	}
}
