using System;

/// <summary>
/// One stage: its area, its scene name (Level_id) and asset path, and the player level that
/// opens it.
/// </summary>
[Serializable]
public class OS_LevelInfo
{
	public string Area_id;

	public string Level_id;

	public string Level_path;

	public int unlock_level;

	public bool unlocked
	{
		get
		{
			return OS_Player.instance == null || OS_Player.instance.level >= this.unlock_level;
		}
	}
}
