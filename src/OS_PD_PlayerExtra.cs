using System;

/// <summary>
/// What the player played last: stage, and the last versus opponent with its result.
/// </summary>
[Serializable]
public class OS_PD_PlayerExtra
{
	public string recently_played_level_id;

	public string recently_played_vs_uid;

	public string recently_revenged_vs_uid;

	public int recently_played_vs_result;

	public int recent_vs_user_reputation_score;

	public string recently_played_vs_user_profile_url;

	public string recently_played_vs_user_nick_name;
}
