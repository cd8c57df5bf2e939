/*
 * Shows a popup listing notices that are fetched from the server. Start hides the empty-state
 * panel and then, after half a second, runs retrieveData. retrieveData shows the loading
 * indicator, hides the scroll panel, waits for loadNotice to store the decoded reply in
 * GameProgressManager's remoteNotice, and fills the grid from its "notice" list. It then reveals
 * the panel and shows the empty-state panel if the list is empty. cancelDialog clears the loading
 * indicator and cancels the scroll panel before the base dialog closes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NoticeListPopupPanelController : UIMCSMessageBox {	
	public UIMCSScrollPanelNoticeList scrollPanel;
	public UIPanel pnlNoRankingInfo;
	public ArrayList battleLogs;
	public static NoticeListPopupPanelController instance;
	
	UI_RankingCategoryTab.RANKING_CATEGORY ranking_category;

	void Awake(){
		// Publishes this popup through the static instance before the base Awake runs.
		instance = this;
		base.Awake();
	}
	
	// Use this for initialization	
	void Start () {
		base.Start();
		toggleNoRankingInfo(false);		
		StartCoroutine(retrieveData(0.5f));
	}
	
	protected override void onDidPopup(){
		print ("onDidPopup");
	}
	
	/// <summary>
	/// Asks the server to clear the battle log and, if the request succeeds, syncs game progress
	/// from the decoded reply. The completion toast and the dialog close happen whether or not the
	/// request succeeded.
	/// </summary>
	IEnumerator onClickAcceptAll(){
		KKHomeTools.setLoading(true);
		MCSWWW www=new MCSWWW(BRANELORServerUtil.instance.getURL_vs_battle_log_clear());
		yield return StartCoroutine(BRANELORServerUtil.instance.coRequestWWW(www));
		if(www.wwwStatus==MCSWWW.WWW_STATUS.ok){
			Hashtable ht=(Hashtable)DorroRix.MiniJSON.jsonDecode(www.www.text);
			GameProgressManager.GetInstance().syncResult(ht);
		}			
		KKHomeTools.setLoading(false);
		KakaoLBManager.instance.toast(TextManager.GetText("VS_BATTLE_LOG_REWARD_ACCEPT_ALL_DONE_TITLE"),TextManager.GetText("VS_BATTLE_LOG_REWARD_ACCEPT_ALL_DONE_BODY"));
		cancelDialog();
	}
	
	IEnumerator loadNotice(){			
		MCSWWW www=new MCSWWW(BRANELORServerUtil.instance.getURL_check_notice());
		yield return StartCoroutine(BRANELORServerUtil.instance.coRequestWWW(www));
		if(www.wwwStatus==MCSWWW.WWW_STATUS.ok){ 
			// On a failed request remoteNotice keeps its previous value, so retrieveData then
			// lists whatever notices were stored before.
			GameProgressManager.GetInstance().remoteNotice=(Hashtable)DorroRix.MiniJSON.jsonDecode(www.www.text);						
		}		
	}
	
	IEnumerator retrieveData(float delay){	
		yield return new WaitForSeconds(delay);
		KKHomeTools.setLoading(true);
		toggleNoRankingInfo(false);		
		// Hidden while the grid is filled and set back to 1 once filling ends.
		scrollPanel.GetComponent<UIPanel>().alpha=0;
		yield return StartCoroutine(loadNotice());
		// A missing remoteNotice or "notice" key is treated as an empty list.
		var remote=GameProgressManager.GetInstance().remoteNotice;
		ArrayList notices=remote!=null ? remote["notice"] as ArrayList : null;
		if(notices==null) notices=new ArrayList();
		yield return StartCoroutine(scrollPanel.coFillGrids(notices));
		toggleNoRankingInfo(notices.Count==0);	
		scrollPanel.GetComponent<UIPanel>().alpha=1;
		KKHomeTools.setLoading(false);
	}
	
	
	void showNoRankingCell(){
		
	}
	
	public void cancelDialog(){
		print ("cancelDialog");
		KKHomeTools.setLoading(false);
		scrollPanel.cancel();
		base.cancelDialog();
	}
	
	
	void toggleNoRankingInfo(bool show){
		pnlNoRankingInfo.gameObject.SetActive(show);
	}
}
