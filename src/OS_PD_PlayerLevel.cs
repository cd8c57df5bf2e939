using System;

/// <summary>
/// The player's exp (the server's reputation score) and display name.
/// </summary>
[Serializable]
public class OS_PD_PlayerLevel
{
	public float exp;

	public string playerName;
}
