using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Holds ranked profiles; a user's list index in rankings is its rank minus one.
/// </summary>
public class BRANELORLeaderboard : MonoBehaviour {
	
	public static BRANELORLeaderboard instance;
	public List<string> rankings; //top first
	public Dictionary<string, BRANELORSocialUser> users;
	
	
	public void Awake() {
		instance = this;
		rankings = new List<string>();
		users = new Dictionary<string, BRANELORSocialUser>();
		

	}
	
	public void clear(){
		rankings.Clear();
		users.Clear();
	}

	public BRANELORSocialUser getUser(string id) {
		// Throws KeyNotFoundException for an unknown id.
		return users[id];
	}

	//index = rank
	public void AddEntry(BRANELORSocialUser user){
		rankings.Add(user.id);
		// Adding the same id twice throws, and that id is still left in rankings.
		users.Add(user.id, user);
	}
	
	public BRANELORSocialUser getUser(int rankingIndex) {
		return users[rankings[rankingIndex]];
	}
	
	public bool isAppFriend(string id) {
		return KakaoManager.instance.app_friends.ContainsKey(id);
	}
	
	/// <summary>
	/// Scans from the top and returns the first 1-based position whose score is not above newScore;
	/// e.g. scores 500,300 and newScore 300 give 2, and an empty board gives 1.
	/// </summary>
	public int getEstimationRankingPosition(int newScore){
		for(int i=0;i<rankings.Count;i++){
			if(newScore >= getUser(i).score){
				return i+1;
			}
		}
		return rankings.Count + 1;
	}
	
	public BRANELORSocialUser getSocialUser(Hashtable leaderboard, int ranking) {
		string uid = leaderboard["uid"] as string;
		int reputation = int.Parse(leaderboard["reputation_score"].ToString());
		
		bool allowSend = int.Parse(leaderboard["allow_send_ticket"].ToString()) > 0 ? true : false;
		bool blocked = KakaoManager.instance.getMessageBlocked(uid);

		int best_score = int.Parse (leaderboard ["best_score"].ToString ());
		// The throw and last-round scores are optional, as the counters below, and fall back to 0.
		int throw_score = leaderboard["throw_score"] != null ? int.Parse (leaderboard ["throw_score"].ToString ()) : 0;
		int last_round_score = leaderboard["last_round_score"] != null ? int.Parse (leaderboard ["last_round_score"].ToString ()) : 0;
		string character = leaderboard["commander_id"].ToString();
		float exp = float.Parse(leaderboard["exp"] as string);
		float special_level = float.Parse (leaderboard["special_level"] as string);

		
		// Missing optional fields fall back to -1 for clear_rank and 0 for the counters.
		int clear_rank = leaderboard["clear_rank"] != null ? int.Parse(leaderboard["clear_rank"] as string) : -1;
		int kill_cnt = leaderboard["kill_cnt"] != null ? int.Parse(leaderboard["kill_cnt"] as string) : 0;
		int distance = leaderboard["distance"] != null ? int.Parse(leaderboard["distance"] as string) : 0;

		int battleTotal = leaderboard["total_battle_cnt"] != null ? int.Parse(leaderboard["total_battle_cnt"] as string) : 0;
		
		int battleWin = leaderboard["win_cnt"] != null ? int.Parse(leaderboard["win_cnt"] as string) : 0;
		
		int battlePoint = leaderboard["battle_point"] != null ? int.Parse(leaderboard["battle_point"] as string) : 0;
		
		string nick_name = BRANELORCryptography.Decrypt(leaderboard["nick_name"] as string);
		string thumb_url = BRANELORCryptography.Decrypt(leaderboard["thumb_url"] as string);
		
		
		// Sending a ticket needs the server flag and no message block on this uid.
		bool enableSendTicket = allowSend && !blocked;
		
		return new BRANELORSocialUser(uid, ranking, nick_name, thumb_url, best_score, throw_score, last_round_score, reputation, character, exp, special_level, clear_rank, kill_cnt, distance, battleTotal, battleWin, battlePoint, enableSendTicket);
	}
}
