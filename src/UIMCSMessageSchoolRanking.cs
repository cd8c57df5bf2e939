using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIMCSMessageSchoolRanking : UIMCSMessageBox {
	public UIMCSScrollPanelSchoolRanking scrollPanel;
	
	public enum RankingType {
		RANKING_LOCAL, RANKING_GLOBAL
	}
	
	public RankingType rankingType;
	
	public UICheckbox[] tabButtons;
	public UILabel lblRankingTitle;
	
	void Start() {
		base.Start();		
	}
	
	
	void updateTab() {
		foreach(UICheckbox c in tabButtons) {
			c.isChecked = false;	
		}
		// Tab buttons must be ordered like RankingType, because the enum value indexes the array.
		tabButtons[(int)rankingType].isChecked = true;
	}	
	
	void setRankingType( RankingType rType ) {
		rankingType = rType;
		updateTab();
	}
	
	public IEnumerator show( RankingType rType) {
		// Cleared first, so a button pressed while the data loads still ends show().
		btnPressed = false;		
		setRankingType( rType );
		KKHomeTools.setLoading(true);
				
		// The list stays hidden while data loads, and the dialog fades in over 0.3 seconds
		// meanwhile.
		scrollPanel.GetComponent<UIPanel>().alpha = 0f;					
        iTween.ValueTo(gameObject, iTween.Hash(
            "from", 0,
            "to", 1,
            "time", 0.3f,
            "onupdate", "OnFadeInUpdate"
        ));		
		yield return StartCoroutine( showSchoolRanking( rankingType ) );	
		
		scrollPanel.GetComponent<UIPanel>().alpha = 1f;							
		KKHomeTools.setLoading(false);
		
		// Blocks until a button sets btnPressed, so show() finishes only when the dialog is
		// dismissed.
		while( !btnPressed ) {			
			yield return null;	
		}		
	}
	
	IEnumerator onTabSchoolRankingLocal() {
		// Without a school there is no local ranking to show, so the player is asked to choose a
		// school instead.
		if(!GameProgressManager.GetInstance().hasSchool()) {
			yield return StartCoroutine( KakaoLBManager.instance.confirmEncourageSchoolSelect() );	
		}
		else {
			setRankingType( RankingType.RANKING_LOCAL );
			KKHomeTools.setLoading(true);
			yield return StartCoroutine( showSchoolRanking( rankingType ) );	
			KKHomeTools.setLoading(false);
		}
	}
	
	IEnumerator onTabSchoolRankingGlobal() {
		setRankingType( RankingType.RANKING_GLOBAL );
		
		KKHomeTools.setLoading(true);
		yield return StartCoroutine( showSchoolRanking( rankingType ) );	
		KKHomeTools.setLoading(false);
	}	
	
	IEnumerator showSchoolRanking( RankingType rType ) {
		
		string url = string.Empty;
		switch( rType ) {
		case RankingType.RANKING_GLOBAL:
			url = BRANELORServerUtil.instance.getURL_school_global_ranking();
			break;
		case RankingType.RANKING_LOCAL:
			url = BRANELORServerUtil.instance.getURL_school_local_ranking();
			break;
		}
		
		MCSWWW www = new MCSWWW( url );		
		yield return StartCoroutine( BRANELORServerUtil.instance.coRequestWWW(www) );
		
		// If the request fails, the grid and the title keep their previous contents.
		if(www.wwwStatus == MCSWWW.WWW_STATUS.ok) {			
			Hashtable r = (Hashtable)DorroRix.MiniJSON.jsonDecode(www.www.text);
			List<SchoolRankingInfo> schoolRankings = new List<SchoolRankingInfo>();
			
			// Positions are 1-based and follow the server's order, so the third entry gets
			// position 3.
			int position = 1;
			foreach(Hashtable aSchoolRanking in r["ranking"] as ArrayList) {
				schoolRankings.Add( new SchoolRankingInfo(position, aSchoolRanking) );
				position++;
			}
			
			print ("schoolRankings:" + schoolRankings.Count );					
			
			updateRankingTitle( schoolRankings );			
			
			yield return StartCoroutine( scrollPanel.coFillGrids( schoolRankings ) );
		}		
		
	}
	
	void updateRankingTitle( List<SchoolRankingInfo> r ) {
		switch( rankingType ) {
		case RankingType.RANKING_GLOBAL:
			lblRankingTitle.text = TextManager.GetText( "GLOBAL_SCHOOL_RANNKING_TITLE" );
			break;
		case RankingType.RANKING_LOCAL:
			// The title takes its region from the first entry, so at least one ranking must be
			// present.
			lblRankingTitle.text = TextManager.GetText( "LOCAL_SCHOOL_RANNKING_TITLE" ).Replace( "##", r[0].Local );
			break;
		}
	}	
	
	public void cancelDialog() {
		print ("cancelDialog");
	
		KKHomeTools.setLoading( false );
		scrollPanel.cancel();		
		
		base.cancelDialog();
	}
		
}
