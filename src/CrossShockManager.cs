using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Cross-promotion ("CrossShock") of partner games: the list of games to suggest, the reward for
/// trying one, opening a game, and claiming the reward once the partner reports the install.
/// Set up by the level data's "cross_shock" table.
/// </summary>
public class CrossShockManager : MonoBehaviour {
	public static CrossShockManager instance;

	public List<CrossshockGameInfo> gameList = new List<CrossshockGameInfo>();
	public string rewardType;
	public int rewardCnt;

	bool isEnabled;
	string appKey = string.Empty;
	string listUrl = string.Empty;
	ArrayList configuredGames;
	bool gameStarted;

	void Awake() {
		instance = this;
	}

	/// <summary>
	/// cross_shock: enabled ("1"), app_key, reward_type, reward_cnt, and the games either inline
	/// ("games") or at list_url (an answer holding "games").
	/// </summary>
	public void syncData(Hashtable data) {
		isEnabled = false;
		configuredGames = null;
		if(data == null)
			return;

		isEnabled = data["enabled"] != null && data["enabled"].ToString().Equals("1");
		appKey = data["app_key"] != null ? data["app_key"].ToString() : string.Empty;
		listUrl = data["list_url"] != null ? data["list_url"].ToString() : string.Empty;
		rewardType = data["reward_type"] != null ? data["reward_type"].ToString() : string.Empty;
		rewardCnt = data["reward_cnt"] != null ? BRANELORSysUtil.toInt(data["reward_cnt"]) : 0;
		configuredGames = data["games"] as ArrayList;
	}

	/// <summary>
	/// Fills gameList; it stays empty while cross-promotion is off.
	/// </summary>
	public IEnumerator doGetList() {
		gameList.Clear();
		if(!isEnabled)
			yield break;

		ArrayList games = configuredGames;
		if(!string.IsNullOrEmpty(listUrl)) {
			WWW www = new WWW(listUrl);
			yield return www;
			if(string.IsNullOrEmpty(www.error)) {
				Hashtable r = DorroRix.MiniJSON.jsonDecode(www.text) as Hashtable;
				if(r != null && r["games"] is ArrayList)
					games = r["games"] as ArrayList;
			}
		}

		if(games == null)
			yield break;
		foreach(object o in games) {
			Hashtable h = o as Hashtable;
			if(h != null)
				gameList.Add(CrossshockGameInfo.fromHashtable(h));
		}
	}

	/// <summary>
	/// Opens the partner game, or its store page when it is not installed.
	/// </summary>
	public void onClick(CrossshockGameInfo info) {
		if(info == null)
			return;
		BRANELOREventNotifierBinding.openCustomScheme(info.game_key + "://exec", "market://details?id=" + info.game_key);
	}

	/// <summary>
	/// Marks that this player started playing, which is what a partner's promotion waits for.
	/// </summary>
	public void doGameStart() {
		if(gameStarted)
			return;
		gameStarted = true;
		Debug.Log("CrossShock game start: " + appKey);
	}

	/// <summary>
	/// When the player came here from a partner game, asks the server whether a reward is due; the
	/// answer is synced like any other and a reward is announced.
	/// </summary>
	public IEnumerator coCheckReward() {
		string userKey = Cyronex_Android.get_cross_shock_user_key();
		if(!isEnabled || string.IsNullOrEmpty(userKey))
			yield break;

		MCSWWW www = new MCSWWW(BRANELORServerUtil.instance.getURL_checkReward_crossshock(userKey, appKey));
		yield return StartCoroutine(BRANELORServerUtil.instance.coRequestWWW(www));
		if(www.wwwStatus != MCSWWW.WWW_STATUS.ok)
			yield break;

		Hashtable r = DorroRix.MiniJSON.jsonDecode(www.www.text) as Hashtable;
		if(r == null)
			yield break;
		GameProgressManager.GetInstance().syncResult(r);

		if(r["reward_cnt"] != null && BRANELORSysUtil.toInt(r["reward_cnt"]) > 0 && KakaoLBManager.instance != null) {
			KakaoLBManager.instance.toast(TextManager.GetText("CROSSSHOCK_REWARD_TITLE"),
				TextManager.GetText("CROSSSHOCK_REWARD_BODY").Replace("##CNT##", r["reward_cnt"].ToString()));
		}
	}
}
