using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Which stage the next battle loads (activeLevelInfo), and lookups over the stage list that
/// OS_LevelConfigManager keeps.
/// </summary>
public class OS_LevelResourceManager : MonoBehaviour
{
	public static OS_LevelResourceManager instance;

	public OS_LevelInfo activeLevelInfo;

	private void Awake()
	{
		instance = this;
	}

	public List<OS_LevelAreaInfo> levelAreaInfos
	{
		get
		{
			if (OS_LevelConfigManager.instance == null)
			{
				return new List<OS_LevelAreaInfo>();
			}
			return OS_LevelConfigManager.instance.areaInfos;
		}
	}

	// Null when no stage has that id.
	public OS_LevelInfo getLevelInfo(string level_id)
	{
		if (level_id == null)
		{
			return null;
		}
		foreach (OS_LevelAreaInfo area in this.levelAreaInfos)
		{
			foreach (OS_LevelInfo info in area.levelInfos)
			{
				if (info.Level_id.Equals(level_id))
				{
					return info;
				}
			}
		}
		return null;
	}

	public void pickRandomSurvivalStage()
	{
		this.pickRandom(OS_LevelConfigManager.instance.survivalLevels);
	}

	public void pickRandomVSStage()
	{
		this.pickRandom(OS_LevelConfigManager.instance.vsLevels);
	}

	private void pickRandom(List<OS_LevelInfo> levels)
	{
		if (levels.Count > 0)
		{
			this.activeLevelInfo = levels[Random.Range(0, levels.Count)];
		}
	}
}
