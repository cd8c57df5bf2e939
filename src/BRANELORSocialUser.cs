using UnityEngine;

/// <summary>
/// One row of a ranking board or friend list, as BRANELORLeaderboard.getSocialUser reads it from the server.
/// </summary>
public class BRANELORSocialUser {
	public string id;
	public int rankPosition;
	public string name;
	public string profile_url;

	public int score;
	public int highscore;
	public int lastweek_score;
	// reputation_score: the player's exp, shown as a level.
	public int levelScore;

	public string commander_id;
	public float commander_exp;
	public float commander_special_level;

	// -1 when the board sends no clear_rank.
	public int clear_rank;
	public int kill_cnt;
	public int distance;
	public int total_battle_cnt;
	public int win_cnt;
	public int battle_point;

	// A ticket or message may be sent to this user.
	public bool allowMessage;

	public BRANELORSocialUser(string uid, int rank, string nick, string thumbUrl, int best, int throwScore, int lastRoundScore, int reputation, string commanderId, float exp, float specialLevel, int clearRank, int killCnt, int dist, int totalBattleCnt, int winCnt, int battlePoint, bool allowSend) {
		id = uid;
		rankPosition = rank;
		name = nick;
		profile_url = thumbUrl;
		score = best;
		highscore = throwScore;
		lastweek_score = lastRoundScore;
		levelScore = reputation;
		commander_id = commanderId;
		commander_exp = exp;
		commander_special_level = specialLevel;
		clear_rank = clearRank;
		kill_cnt = killCnt;
		distance = dist;
		total_battle_cnt = totalBattleCnt;
		win_cnt = winCnt;
		battle_point = battlePoint;
		allowMessage = allowSend;
	}
}
