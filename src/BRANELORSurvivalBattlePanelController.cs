/*
 * Shows the survival-mode ranking popup. On Start it clears pending requests and, for non-guest
 * users, fetches the ranking after half a second; guests get a notice panel instead.
 * retrieveRanking requests the selected category, parses the JSON, rebuilds the shared leaderboard
 * in score order and records the tournament end and round. It then fills the scroll panel, which
 * stays at alpha 0 until filled. Category tabs refetch with no delay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BRANELORSurvivalBattlePanelController : UIMCSMessageBox {
	public UIGrid grid;
	public UIMCSScrollPanelRankingSurvival scrollPanel;
	public UIPanel pnlNoRankingInfo;
	public UIPanel pnlRankingNotAvailableForGuest;

	/// <summary>
	/// Set in Awake, so the most recently awakened panel is the one referenced.
	/// </summary>
	public static BRANELORSurvivalBattlePanelController instance;
	/// <summary>
	/// Keeps the enum's default value until a category tab is selected.
	/// </summary>
	UI_RankingCategoryTab.RANKING_CATEGORY ranking_category;

	void Awake(){
		instance = this;
		base.Awake();
	}

	void Start(){
		base.Start();
		
		OS_RequestCommander.instance.reset();
		toggleNoRankingInfo(false);

		if(!OS_GuestUserManager.instance.isGuestLogin){
			pnlRankingNotAvailableForGuest.gameObject.SetActive(false);
			StartCoroutine(retrieveRanking(0.5f));
		}else{
			pnlRankingNotAvailableForGuest.gameObject.SetActive(true);

		}
	}
	
	protected override void onDidPopup(){
		print("onDidPopup");
	}
	
	
	public ArrayList My_Extra {
		get;
		set;
	}
	/// <summary>
	/// The response must hold ranking_info with rankings and my_extra, and world with
	/// score_reset_after and round; if ranking_info or rankings is missing, the code dereferences
	/// null and throws. A failed request leaves the panel hidden at alpha 0.
	/// </summary>
	IEnumerator retrieveRanking(float delay){
		yield return new WaitForSeconds(delay);
		toggleNoRankingInfo(false);
		scrollPanel.GetComponent<UIPanel>().alpha = 0F;
		
		MCSWWW www = new MCSWWW( BRANELORServerUtil.instance.getURL_survival_ranking( ranking_category ) );
		
		yield return StartCoroutine(BRANELORServerUtil.instance.coRequestWWW(www));
		
		if(www.wwwStatus == MCSWWW.WWW_STATUS.ok){
			Hashtable response = DorroRix.MiniJSON.jsonDecode( www.www.text ) as Hashtable;
			BRANELORLeaderboard.instance.clear();
			
			ArrayList rankings = (response["ranking_info"] as Hashtable)["rankings"] as ArrayList;// rankings info
			
			My_Extra = (response["ranking_info"] as Hashtable)["my_extra"] as ArrayList;//my_extra info.
			Hashtable world = response["world"] as Hashtable;
			// An empty ranking skips all of the world parsing, so the tournament end and round are
			// not updated.
			if(rankings.Count == 0){
				showNoRankingCell();
			}else{
				// Ranks are assigned by position after this sort (i+1), so the first entry after
				// sorting by best_score becomes rank 1.
				rankings.Sort(new ScoreComparer("best_score"));
				
				int score_reset_after = BRANELORSysUtil.toInt(world["score_reset_after"].ToString());
				// score_reset_after is a count of seconds from now; for example, 3600 puts the end
				// one hour after the current local time.
				System.DateTime end_date =  System.DateTime.Now.AddSeconds(score_reset_after);
				int tournament_seq = BRANELORSysUtil.toInt(world["round"].ToString());
				
				GameStatManager.instance.setTournamentEnd( end_date, tournament_seq);
				
				GameProgressManager.GetInstance().Round = tournament_seq.ToString();
				
				for(int i = 0; i < rankings.Count; i++){
					BRANELORSocialUser ku = BRANELORLeaderboard.instance.getSocialUser( rankings[i] as Hashtable, i+1 );
					BRANELORLeaderboard.instance.AddEntry( ku );
				}
				print("got ranking:" + BRANELORLeaderboard.instance.rankings.Count);
			}
			yield return StartCoroutine(scrollPanel.coFillGrids(ranking_category));
			// The no-ranking panel shows when the leaderboard is empty after the fill.
			toggleNoRankingInfo(BRANELORLeaderboard.instance.rankings.Count == 0);
			scrollPanel.GetComponent<UIPanel>().alpha = 1F;
		}
	}
	private void showNoRankingCell(){
	}
	
	
	
	/// <summary>
	/// Stops the scroll panel's own work before the base class closes the dialog.
	/// </summary>
	public void cancelDialog(){
		scrollPanel.cancel();

		base.cancelDialog();
	}

	public void onRankingCategorySelected(){
		if(UIToggle.current.value){
			UI_RankingCategoryTab cat = UIToggle.current.GetComponent<UI_RankingCategoryTab>();
			ranking_category = cat.category;
			print("category:" + ranking_category);
			StartCoroutine(retrieveRanking(0f));
		}
	}

	/// <summary>
	/// Starts a story game through any stage-select panel found in the scene, then closes this
	/// popup whether or not one was found.
	/// </summary>
	public void startNewGameDirectly(){
		BRANELORStageSelectPanelController stageSelect = GameObject.FindObjectOfType<BRANELORStageSelectPanelController>();
		if( stageSelect != null ){
			stageSelect.onGameStart();
		}
		close ();
	}	
	private void toggleNoRankingInfo(bool show){
		pnlNoRankingInfo.gameObject.SetActive(show);
	}

	public void onGameStart(){
		StartCoroutine( coOnGameStart() );
	}

	/// <summary>
	/// Picks a random survival stage before starting. The local flag is always false, so this
	/// always goes through the home manager's onGameStart.
	/// </summary>
	IEnumerator coOnGameStart(){

		OS_TeamManager.instance.setStartModeSurvival();
		OS_LevelResourceManager.instance.pickRandomSurvivalStage();

		bool startSkipServerTicket = false;
		if(startSkipServerTicket){
			KKHomeManager.instance.doStartGame();
		}else{
			KKHomeManager.instance.onGameStart();
		}

		yield return null;
	}

	void kakao_migrate(){
		KKHomeManager.instance.kakao_migrate();
	}

}
