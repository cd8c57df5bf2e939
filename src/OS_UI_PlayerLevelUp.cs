using UnityEngine;

/// <summary>
/// "Player level up" banner: the commander's level-up banner with the player's name beside the level.
/// </summary>
public class OS_UI_PlayerLevelUp : OS_UI_LevelUp
{
	public UILabel lblPlayerName;
}
