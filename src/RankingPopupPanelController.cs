/*
 * Fetches the leaderboard for the active level and the selected category and shows it in a popup.
 * retrieveRanking hides the scroll panel, requests the ranking and clears BRANELORLeaderboard. It
 * sorts the entries by best_score, records the tournament end and round, and adds one social user
 * per entry with ranks starting at 1. It then fills the grid and shows the empty-state panel when
 * the leaderboard is empty. Choosing a category tab reloads at once, while Start loads after half
 * a second.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Orders hashtables by the integer stored under key, highest first. For scores 50 and 80, Compare
/// returns a positive value, so 80 sorts ahead of 50.
/// </summary>
internal class ScoreComparer : IComparer
 {
     string key;
 
     public ScoreComparer(string key) 
     {
         this.key = key;
     }
 
     public int Compare(object x, object y)
     {
         return int.Parse(((Hashtable)y)[key].ToString()).CompareTo(int.Parse(((Hashtable)x)[key].ToString()));
     }
 }

public class RankingPopupPanelController : UIMCSMessageBox {
	
	public UIGrid grid;
	public UIMCSScrollPanelRanking scrollPanel;
	
	
	public UILabel lblTotalInvitationCnt;
	public UILabel lblTodayInvitationAvailableCnt;
	public UIPanel pnlNoRankingInfo;	
	
	int totalInvitationCount;
	int todayInvitationCount;
	
	ArrayList invitations;
	public static RankingPopupPanelController instance;
	
	UI_RankingCategoryTab.RANKING_CATEGORY ranking_category;
	
	void Awake(){
		instance=this;
		base.Awake();
	}
	
	// Use this for initialization	
	void Start () {
		base.Start();
		toggleNoRankingInfo(false);
		StartCoroutine(retrieveRanking(0.5f));
	}
	
	protected override void onDidPopup(){
		print ("onDidPopup");
	}
	
	/// <summary>
	/// Holds the "my_extra" list from the most recent successful ranking reply.
	/// </summary>
	public ArrayList My_Extra{ get; set;}
	IEnumerator retrieveRanking(float delay){	
		yield return new WaitForSeconds(delay);		
		toggleNoRankingInfo(false);
		scrollPanel.GetComponent<UIPanel>().alpha=0;
		
		
		MCSWWW www=new MCSWWW(BRANELORServerUtil.instance.getURL_level_ranking(OS_LevelResourceManager.instance.activeLevelInfo.Level_id,ranking_category));
		yield return StartCoroutine(BRANELORServerUtil.instance.coRequestWWW(www));
		if(www.wwwStatus==MCSWWW.WWW_STATUS.ok){
			Hashtable ht=(Hashtable)DorroRix.MiniJSON.jsonDecode(www.www.text);
			
			BRANELORLeaderboard.instance.clear();
			ArrayList rankings=((Hashtable)ht["ranking_info"])["rankings"] as ArrayList;
			My_Extra = ((Hashtable)ht["ranking_info"])["my_extra"] as ArrayList;
			Hashtable world=ht["world"] as Hashtable;
			
			
			// An empty list skips the tournament update and leaves the leaderboard cleared, so the
			// empty-state panel is shown below.
			if(rankings.Count==0){
				showNoRankingCell();
			}else{					
				rankings.Sort(new ScoreComparer("best_score"));
				

				int score_reset_after=BRANELORSysUtil.toInt(world["score_reset_after"].ToString());
				
				// Example: a score_reset_after of 3600 sets the end time to one hour from the
				// current local time.
				System.DateTime end_date=System.DateTime.Now.AddSeconds(score_reset_after);
				
				int tournament_seq=BRANELORSysUtil.toInt(world["round"].ToString());
				
				GameStatManager.instance.setTournamentEnd(end_date,tournament_seq);
				GameProgressManager.GetInstance().Round=tournament_seq.ToString();
				
				for(int i=0;i<rankings.Count;i++){					
					// Ranks follow the sorted order, so the entry with the highest best_score gets
					// rank 1.
					BRANELORSocialUser ku=BRANELORLeaderboard.instance.getSocialUser((Hashtable)rankings[i],i+1);					
					BRANELORLeaderboard.instance.AddEntry(ku);
				}
				
				print ("got ranking:"+BRANELORLeaderboard.instance.rankings.Count);
			}
			yield return StartCoroutine(scrollPanel.coFillGrids(ranking_category));
			toggleNoRankingInfo(BRANELORLeaderboard.instance.rankings.Count==0);
			scrollPanel.GetComponent<UIPanel>().alpha=1;
		}
	}
	
	
	void showNoRankingCell(){
	}
	
	
	public void cancelDialog(){
		scrollPanel.cancel();
		base.cancelDialog();
	}
	
	
	public void onRankingCategorySelected(){
		// UIToggle fires both when a tab is checked and when it is unchecked; only the newly
		// checked tab triggers a reload.
		if(UIToggle.current.value){
			UI_RankingCategoryTab ct=UIToggle.current.GetComponent<UI_RankingCategoryTab>();
			ranking_category=ct.category;
			print ("category:"+ranking_category);
			StartCoroutine(retrieveRanking(0));
		}
	}
	
	
	
	public void startNewGameDirectly(){
		BRANELORStageSelectPanelController stageSelectPanel=FindObjectOfType<BRANELORStageSelectPanelController>();
		if(stageSelectPanel!=null){
			stageSelectPanel.onGameStart();
		}
		close();
	}
	
	void toggleNoRankingInfo(bool show){
		pnlNoRankingInfo.gameObject.SetActive(show);
	}
	
}
