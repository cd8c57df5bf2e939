/*
 * Builds a query string for each kind of result and sends it to the matching end-of-game URL.
 * Story, survival and run results share the raw and total fields from commonQuery and add their
 * own. The versus overload writes its own list with both sides' units and hp. Every query ends
 * with a checksum over uid, game id and a total: the total score, or the total coins for versus.
 * send runs the request and, when the answer is a JSON object, passes it to
 * GameProgressManager.syncResult.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Sends a battle result to the server's end-of-game page for its mode and syncs the answer
/// into the player's progress. One reporter per result: the caller destroys it after sending.
/// </summary>
public class GameResultReporter : MonoBehaviour
{
	/// <summary>
	/// Created on first use by getInstance on a new GameObject and cleared again in OnDestroy, so
	/// the next call builds a fresh reporter.
	/// </summary>
	private static GameResultReporter instance;

	public static GameResultReporter getInstance()
	{
		if (instance == null)
		{
			GameObject go = new GameObject("GameResultReporter");
			instance = go.AddComponent<GameResultReporter>();
		}
		return instance;
	}

	private void OnDestroy()
	{
		// The check stops the destruction of some other reporter from clearing the slot of the
		// current one.
		if (instance == this)
		{
			instance = null;
		}
	}

	/// <summary>
	/// The overload is chosen by the compile-time type, so a survival or run result passed as
	/// GameResultInfo is sent to the story URL.
	/// </summary>
	public IEnumerator sendGameResult(GameResultInfo info)
	{
		string qry = commonQuery(info)
			+ "&area=" + info.Area_id
			+ "&stage=" + info.Level_id
			+ "&clear_rank=" + info.Clear_rank
			+ "&cleared=" + (info.IsGameCleared ? "1" : "0")
			+ checksum(info.GameId, info.TotalScore);
		yield return StartCoroutine(this.send(BRANELORServerUtil.instance.getURL_end_game(qry)));
	}

	public IEnumerator sendGameResult(GameResultInfoSurvival info)
	{
		string qry = commonQuery(info)
			+ "&kill_cnt=" + info.KillCnt
			+ checksum(info.GameId, info.TotalScore);
		yield return StartCoroutine(this.send(BRANELORServerUtil.instance.getURL_end_survival_game(qry)));
	}

	public IEnumerator sendGameResult(GameResultInfoRun info)
	{
		string qry = commonQuery(info)
			+ "&kill_cnt=" + info.KillCnt
			+ "&distance=" + info.Distance.ToString("0")
			+ checksum(info.GameId, info.TotalScore);
		yield return StartCoroutine(this.send(BRANELORServerUtil.instance.getURL_end_run_game(qry)));
	}

	public IEnumerator sendGameResult(GameResultInfoVS info)
	{
		string qry = "&game_id=" + info.GameId
			+ "&challengee_uid=" + info.challengee.uid
			+ "&victory=" + (info.IsVictory ? "1" : "0")
			+ "&clear_rank=" + info.Clear_rank
			+ "&battle_point=" + info.BattlePoint
			+ "&coin=" + info.Coin
			+ "&total_coin=" + info.TotalCoin
			+ "&challengee_coin=" + info.ChallengeeCoinBase.ToString("0")
			+ "&unit_total=" + info.challenger.unit_total
			+ "&unit_remaining=" + info.challenger.unit_remaining
			+ "&hp_total=" + info.challenger.hp_total.ToString("0")
			+ "&hp_remaining=" + info.challenger.hp_remaining.ToString("0")
			+ "&challengee_unit_total=" + info.challengee.unit_total
			+ "&challengee_unit_remaining=" + info.challengee.unit_remaining
			+ "&challengee_hp_total=" + info.challengee.hp_total.ToString("0")
			+ "&challengee_hp_remaining=" + info.challengee.hp_remaining.ToString("0")
			+ checksum(info.GameId, info.TotalCoin);
		yield return StartCoroutine(this.send(BRANELORServerUtil.instance.getURL_end_vs_game(qry)));
	}

	private static string commonQuery(GameResultInfo info)
	{
		return "&game_id=" + info.GameId
			+ "&score=" + info.Score
			+ "&coin=" + info.Coin
			+ "&exp=" + info.Exp
			+ "&play_time=" + info.PlayTime
			+ "&total_score=" + info.TotalScore
			+ "&total_coin=" + info.TotalCoin
			+ "&total_exp=" + info.TotalLevelScore;
	}

	// The server checks the result against uid, game and total.
	private static string checksum(string gameId, int total)
	{
		// All modes hash the same "end_game" tag, so for a story result of 1700 the input is uid,
		// "end_game", game id and 1700, joined with "|".
		return "&cks=" + BRANELORSysUtil.genHash(BRANELORServerUtil.instance.uid + "|end_game|" + gameId + "|" + total);
	}

	private IEnumerator send(string url)
	{
		MCSWWW www = new MCSWWW(url);
		yield return StartCoroutine(BRANELORServerUtil.instance.coRequestWWW(www));
		if (www.wwwStatus == MCSWWW.WWW_STATUS.ok)
		{
			// `as` gives null for an answer that is not a JSON object, so such an answer is not
			// synced; a failed request syncs nothing.
			Hashtable answer = DorroRix.MiniJSON.jsonDecode(www.www.text) as Hashtable;
			if (answer != null)
			{
				GameProgressManager.GetInstance().syncResult(answer);
			}
		}
	}
}
