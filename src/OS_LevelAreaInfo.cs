using System;
using System.Collections.Generic;

/// <summary>
/// A battle area: its stages in order and the player level that opens it.
/// </summary>
[Serializable]
public class OS_LevelAreaInfo
{
	public string Area_id;

	public List<OS_LevelInfo> levelInfos = new List<OS_LevelInfo>();

	public int unlock_level;

	public bool unlocked
	{
		get
		{
			return OS_Player.instance == null || OS_Player.instance.level >= this.unlock_level;
		}
	}
}
