using System;

/// <summary>
/// The commander and unit levels the tutorial plays with instead of the player's own.
/// </summary>
[Serializable]
public class OS_TutorialPlayerPreset
{
	public OS_PD_CommanderInfo commanderInfo = new OS_PD_CommanderInfo();

	public OS_UnitLevel unitLevelInfo = new OS_UnitLevel();
}
