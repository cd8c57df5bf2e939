/*
 * Loads the run ranking for the chosen category into the shared BRANELORLeaderboard and shows it
 * in the scroll panel; guest logins get the guest notice and no request. retrieveRanking hides the
 * list, asks the server, sorts and ranks the rows, and records the round end. It then fills and
 * shows the grids. onGameStart starts a run.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Run mode popup: loads the run ranking (kills and distance) for the selected category and starts
/// a run.
/// </summary>
public class BRANELORRunBattlePanelController : UIMCSMessageBox {
	public UIMCSScrollPanelRankingRun scrollPanel;
	public UIPanel pnlNoRankingInfo;
	public UIPanel pnlRankingNotAvailableForGuest;

	public static BRANELORRunBattlePanelController instance;
	UI_RankingCategoryTab.RANKING_CATEGORY ranking_category;

	/// <summary>
	/// Never null: Awake and an answer without my_extra both leave an empty list.
	/// </summary>
	public ArrayList My_Extra {
		get;
		set;
	}

	protected override void Awake() {
		instance = this;
		My_Extra = new ArrayList();
		base.Awake();
	}

	protected override void Start() {
		base.Start();
		toggleNoRankingInfo(false);

		if(!OS_GuestUserManager.instance.isGuestLogin) {
			if(pnlRankingNotAvailableForGuest != null)
				pnlRankingNotAvailableForGuest.gameObject.SetActive(false);
			StartCoroutine(retrieveRanking(0.5f));
		} else {
			if(pnlRankingNotAvailableForGuest != null)
				pnlRankingNotAvailableForGuest.gameObject.SetActive(true);
		}
	}

	protected override void onDidPopup() {
		print("onDidPopup");
	}

	IEnumerator retrieveRanking(float delay) {
		yield return new WaitForSeconds(delay);
		toggleNoRankingInfo(false);
		// The list stays at alpha 0 until filled; a failed request leaves it hidden and keeps the
		// old leaderboard entries.
		scrollPanel.GetComponent<UIPanel>().alpha = 0F;

		MCSWWW www = new MCSWWW(BRANELORServerUtil.instance.getURL_run_ranking(ranking_category));
		yield return StartCoroutine(BRANELORServerUtil.instance.coRequestWWW(www));

		if(www.wwwStatus == MCSWWW.WWW_STATUS.ok) {
			Hashtable response = DorroRix.MiniJSON.jsonDecode(www.www.text) as Hashtable;
			BRANELORLeaderboard.instance.clear();

			Hashtable rankingInfo = response["ranking_info"] as Hashtable;
			ArrayList rankings = rankingInfo["rankings"] as ArrayList;
			My_Extra = rankingInfo["my_extra"] as ArrayList;
			if(My_Extra == null)
				My_Extra = new ArrayList();

			// Rows are re-sorted by their best_score field before ranks are given, so rank i + 1
			// follows this sort rather than the server's order.
			rankings.Sort(new ScoreComparer("best_score"));

			Hashtable world = response["world"] as Hashtable;
			// The round ends score_reset_after seconds from now.
			if(world != null && world["round"] != null && world["score_reset_after"] != null) {
				int tournament_seq = BRANELORSysUtil.toInt(world["round"].ToString());
				// For example, score_reset_after "600" sets the end ten minutes from now.
				System.DateTime end_date = System.DateTime.Now.AddSeconds(BRANELORSysUtil.toInt(world["score_reset_after"].ToString()));
				GameStatManager.instance.setTournamentEnd(end_date, tournament_seq);
				GameProgressManager.GetInstance().Round = tournament_seq.ToString();
			}

			for(int i = 0; i < rankings.Count; i++) {
				BRANELORSocialUser ku = BRANELORLeaderboard.instance.getSocialUser(rankings[i] as Hashtable, i + 1);
				BRANELORLeaderboard.instance.AddEntry(ku);
			}

			yield return StartCoroutine(scrollPanel.coFillGrids(ranking_category));
			toggleNoRankingInfo(BRANELORLeaderboard.instance.rankings.Count == 0);
			scrollPanel.GetComponent<UIPanel>().alpha = 1F;
		}
	}

	/// <summary>
	/// Hides the base method rather than overriding it, so a call through UIMCSMessageBox skips
	/// scrollPanel.cancel.
	/// </summary>
	public new void cancelDialog() {
		scrollPanel.cancel();
		base.cancelDialog();
	}

	public void onRankingCategorySelected() {
		// Only the tab turning on reloads; the one turning off is ignored.
		if(UIToggle.current.value) {
			UI_RankingCategoryTab cat = UIToggle.current.GetComponent<UI_RankingCategoryTab>();
			ranking_category = cat.category;
			StartCoroutine(retrieveRanking(0f));
		}
	}

	void toggleNoRankingInfo(bool show) {
		pnlNoRankingInfo.gameObject.SetActive(show);
	}

	public void onGameStart() {
		// Sets run mode on OS_TeamManager, then hands the start to KKHomeManager; this popup does
		// not close itself here.
		OS_TeamManager.instance.setStartModeRun();
		KKHomeManager.instance.onGameStart();
	}
}
