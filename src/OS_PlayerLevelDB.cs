using UnityEngine;

/// <summary>
/// Exp at which each player level starts, from the level data's "player_level_db".
/// </summary>
public class OS_PlayerLevelDB : MonoBehaviour
{
	public static OS_PlayerLevelDB instance;

	public float[] exps = new float[0];

	public int levelMax
	{
		get
		{
			return this.exps.Length;
		}
	}

	private void Awake()
	{
		instance = this;
	}
}
