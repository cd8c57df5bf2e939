/*
 * Lists app friends so that tickets can be sent to them. Start hides the no-record panel and,
 * after half a second, hides the scroll panel and asks KakaoManager to retrieve app friends. The
 * OnRetrieveAppFriendsInfo event, subscribed while the panel is enabled, then fills the grid and
 * reveals it. If there are no app friends, it also shows the no-record panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TicketSendPanelController : UIMCSMessageBox {
	
	public UIGrid grid;	
	public  UIMCSScrollPanelTicketSend scrollPanel;
	public UIPanel pnlNoRecord;
	
	public static TicketSendPanelController instance;

	void Awake(){
		instance=this;
		base.Awake();
	}
	
	
	void OnEnable(){		
		// OnEnable runs before Start, so the handler is already subscribed when Start's request is
		// made.
		KakaoManager.OnRetrieveAppFriendsInfo+=HandleOnRetrieveAppFriendsInfo;		       
	}
		
	void OnDisable(){
		base.OnDisable();
		KakaoManager.OnRetrieveAppFriendsInfo-=HandleOnRetrieveAppFriendsInfo;
	}


	void HandleOnRetrieveAppFriendsInfo ()
	{
		StartCoroutine(coOnLoadAppFriends());
	}
	
				
	IEnumerator coOnLoadAppFriends(){
		yield return StartCoroutine(scrollPanel.coFillGrids());
		scrollPanel.GetComponent<UIPanel>().alpha=1;
		
		if(KakaoManager.instance.app_friends_users.Count==0){
			toggleNoRecordInfo(true);
		}
	}

	
	
	// Use this for initialization	
	void Start () {
		base.Start();
		toggleNoRecordInfo(false);
		StartCoroutine(retrieveRanking(0.5f));
	}
	
	protected override void onDidPopup(){
		print ("onDidPopup");
	}
	
	IEnumerator retrieveRanking(float delay){	
		yield return new WaitForSeconds(delay);
		toggleNoRecordInfo(false);
		scrollPanel.GetComponent<UIPanel>().alpha=0;
		
		KakaoManager.instance.retrieveAppFriends();
	}
	
	void showNoRankingCell(){
	}
	
	
	public void cancelDialog(){
		print ("cancelDialog");
		scrollPanel.cancel();
		base.cancelDialog();
	}
	
	void toggleNoRecordInfo(bool show){
		pnlNoRecord.gameObject.SetActive(show);
	}
	
	void onMenuStripInvite(){
		if(KakaoLBManager.instance!=null){
			KakaoLBManager.instance.onMenuStripInvite();
		}		
	}
}
