/*
 * Modal box that leads the player through four levels, grade, sido, sigungu and school, then
 * registers the chosen school on the server. show starts coBeginSelect, which lists three grades.
 * onCellSelected runs coOnSeletCell, which stores the chosen id, requests the next level's list
 * and refills scrollPanel. qid_grade, qid_sido and qid_sigun hold the path so far, and
 * currentQueryState records the level on screen, which drives goBack and the back button.
 * confirmSelectSchool asks for confirmation, posts the choice and syncs the returned progress.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIMCSMessageSchoolSelectBox : UIMCSMessageBox {
	public UIMCSScrollPanelSchoolSelect scrollPanel;
	
	ArrayList invitations;

	string 				qid_grade;
	string 				qid_sido;
	string 				qid_sigun;

	public UIImageButton 				btnBack;
	
	/// <summary>
	/// Levels in selection order, from l_grade first to l_school last.
	/// </summary>
	public enum QueryType {
		l_grade, l_sido, l_sigun, l_school
	}
	
	public QueryType 	currentQueryState;
	
	void Start() {
		base.Start();
		
		// Empty ids mean no level has been chosen yet, and the back button starts hidden at the
		// top level.
		qid_grade = string.Empty;
		qid_sido = string.Empty;
		qid_sigun = string.Empty;
		btnBack.gameObject.SetActive(false);
	}
	
	
	public IEnumerator show() {				
		
		// Stopping by name first avoids two concurrent coBeginSelect runs when show is called
		// again. A string-based StopCoroutine only affects coroutines started by name.
		StopCoroutine( "coBeginSelect" );
		StartCoroutine( "coBeginSelect" );		
		KKHomeTools.setLoading(true);
				
		scrollPanel.GetComponent<UIPanel>().alpha = 0f;					
        iTween.ValueTo(gameObject, iTween.Hash(
            "from", 0,
            "to", 1,
            "time", 0.3f,
            "onupdate", "OnFadeInUpdate"
        ));
		
		// Waits on scrollPanel.show while coBeginSelect runs alongside it.
		yield return StartCoroutine( scrollPanel.show() );		
		
		scrollPanel.GetComponent<UIPanel>().alpha = 1f;							
		KKHomeTools.setLoading(false);
		
		btnPressed = false;		
		while( !btnPressed ) {			
			yield return null;	
		}	
	}
	
	
	
	public void cancelDialog() {
		print ("cancelDialog");
		KKHomeTools.setLoading( false );
		
		scrollPanel.cancel();	
		base.cancelDialog();
	}	
	
	IEnumerator coBeginSelect() {
		
		print ("coBeginSelect");
		currentQueryState = QueryType.l_grade;				
		yield return StartCoroutine( scrollPanel.coFillGrids( getSchoolGradeInfo(), QueryType.l_grade ) );			
		handleBackButton();
	}
	
	
	List<SchoolCellInfo> getSchoolGradeInfo() {
		List<SchoolCellInfo> r = new List<SchoolCellInfo>();
		// Reads the text keys with suffixes 00, 01 and 02 to build the three grade entries.
		for(int i=0; i<3; i++) {
			r.Add( new SchoolCellInfo( TextManager.GetText( "SchoolGradeTypeId_" + i.ToString("00") ), TextManager.GetText("SchoolGradeTypeFieldName_" + i.ToString("00" ) ) ) );	
		}
		return r;
	}
	
	IEnumerator coOnSeletCell( QueryType qtype, string id ) {
		print ( "selected:" + qtype + ", " + id );		
		// Short pause before the current list is cleared.
		yield return new WaitForSeconds( 0.2f );
		// Cancels any list work still running before the next request starts.
		scrollPanel.cancel();					
		KKHomeTools.setLoading(true);
		
		// The grade and sido branches are chained with else-if, but the sigun test stands alone.
		// Because qtype is fixed for the call, at most one branch still runs.
		if( qtype == QueryType.l_grade ) { 			
			
			qid_grade = id;
			MCSWWW www = new MCSWWW( BRANELORServerUtil.instance.getURL_school_sido( qid_grade ) );		
			yield return StartCoroutine( BRANELORServerUtil.instance.coRequestWWW(www) );
			
			
			if(www.wwwStatus == MCSWWW.WWW_STATUS.ok) {			
				Hashtable r = (Hashtable)DorroRix.MiniJSON.jsonDecode(www.www.text);
				List<SchoolCellInfo> list = new List<SchoolCellInfo>();
				
				// The sido response is a plain array of strings, and each string serves as both id
				// and label.
				foreach(string rid in r["sido"] as ArrayList) {						
					list.Add( new SchoolCellInfo(rid,rid ) );
				}				
				print ("list:" + list.Count );					
		
				currentQueryState = QueryType.l_sido;
				yield return StartCoroutine( scrollPanel.coFillGrids( list, QueryType.l_sido ) );
			}						
		}
		else if( qtype == QueryType.l_sido ) {
			qid_sido = id;
			// The sigungu request needs both the grade and the sido chosen earlier.
			MCSWWW www = new MCSWWW( BRANELORServerUtil.instance.getURL_school_sigungu( qid_grade, qid_sido ) );		
			yield return StartCoroutine( BRANELORServerUtil.instance.coRequestWWW(www) );
			
			
			if(www.wwwStatus == MCSWWW.WWW_STATUS.ok) {			
				Hashtable r = (Hashtable)DorroRix.MiniJSON.jsonDecode(www.www.text);
				List<SchoolCellInfo> list = new List<SchoolCellInfo>();
				
				foreach(string rid in r["sigungu"] as ArrayList) {						
					list.Add( new SchoolCellInfo(rid,rid ) );
				}				
				print ("list:" + list.Count );
				
				// currentQueryState advances only on success. On a failed request the previous
				// level and its back-button state remain.
				currentQueryState = QueryType.l_sigun;
				yield return StartCoroutine( scrollPanel.coFillGrids( list, QueryType.l_sigun ) );
			}							
		}
		
		if( qtype == QueryType.l_sigun ) {
			qid_sigun = id;
			// The school list request carries all three stored ids.
			MCSWWW www = new MCSWWW( BRANELORServerUtil.instance.getURL_school_info( qid_grade, qid_sido, qid_sigun ) );		
			yield return StartCoroutine( BRANELORServerUtil.instance.coRequestWWW(www) );
			
			
			if(www.wwwStatus == MCSWWW.WWW_STATUS.ok) {			
				Hashtable r = (Hashtable)DorroRix.MiniJSON.jsonDecode(www.www.text);
				List<SchoolCellInfo> list = new List<SchoolCellInfo>();
				
				// Schools arrive as objects, and each supplies a school_id and a school_name.
				foreach(Hashtable rid in r["schools"] as ArrayList) {						
					list.Add( new SchoolCellInfo( rid["school_id"].ToString(), rid["school_name"].ToString() ) );																						
				}				
				print ("list:" + list.Count );
				
				currentQueryState = QueryType.l_school;
				yield return StartCoroutine( scrollPanel.coFillGrids( list, QueryType.l_school ) );
			}								
		}
		
		
		// Runs after every branch, so the back button matches whichever level is now recorded.
		handleBackButton();
		KKHomeTools.setLoading(false);
	}

	public void onCellSelected(QueryType qtype, string id ) {
		StartCoroutine( coOnSeletCell( qtype, id ) );		
	}
	
	/// <summary>
	/// The back button is hidden only at the grade level.
	/// </summary>
	public void handleBackButton() {
		if(  currentQueryState == QueryType.l_grade ) {
			btnBack.gameObject.SetActive( false );
		}
		else {
			btnBack.gameObject.SetActive( true );
		}
	}
	
	/// <summary>
	/// Going back replays the request one level up using a stored id. From sido it restarts at the
	/// grades. From sigungu it re-selects qid_grade to reload the sido list. From school it
	/// re-selects qid_sido. At l_grade nothing happens.
	/// </summary>
	void goBack() {
		if( currentQueryState == QueryType.l_sido ) {
			StartCoroutine( coBeginSelect() );
		}
		else if( currentQueryState == QueryType.l_sigun ) {
			StartCoroutine( coOnSeletCell( QueryType.l_grade, qid_grade ) );
		}
		else if( currentQueryState == QueryType.l_school ) {
			StartCoroutine( coOnSeletCell( QueryType.l_sido, qid_sido ) );
		}
	}
	
	
	public void confirmSelectSchool( string id, string name ) {
		StartCoroutine( coConfirmSelectSchool( id, name ) );		
	}
	
	IEnumerator coConfirmSelectSchool( string id, string name ) {
		// The body text substitutes the school name for ##.
		UIMCSMessageBox box = KKHomeTools.createMsgBox( TextManager.GetText( "CONFIRM_SCHOOL_TITLE" ), TextManager.GetText( "CONFIRM_SCHOOL_BODY" ).Replace( "##", name ), TextManager.GetText( "YES" ), TextManager.GetText( "NO" ) );

		yield return StartCoroutine( box.show() );
		UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT r = box.dialogResult;
		
		box.close();
		// MB_BTN1 is the first button passed above, the YES answer.
		if( r == UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT.MB_BTN1 ) {
			KKHomeTools.setLoading( true );
			
			// The registration request sends only the grade id and the school id.
			MCSWWW www = new MCSWWW( BRANELORServerUtil.instance.getURL_add_school( qid_grade, id ) );		
			yield return StartCoroutine( BRANELORServerUtil.instance.coRequestWWW(www) );
						
			if(www.wwwStatus == MCSWWW.WWW_STATUS.ok) {			
				Hashtable r_ = (Hashtable)DorroRix.MiniJSON.jsonDecode(www.www.text);								
				// Passes the server response to GameProgressManager so local progress reflects the
				// new school.
				GameProgressManager.GetInstance().syncResult( r_ );
			}
			else {
				// On failure the loading indicator is cleared and the box stays open on the school
				// list.
				KKHomeTools.setLoading( false );
				yield break;
			}
			KKHomeTools.setLoading( false );
			
			box = KKHomeTools.createMsgBox( TextManager.GetText( "SCHOOL_ADDED_TITLE" ), TextManager.GetText( "SCHOOL_ADDED_BODY" ).Replace( "##", name ), TextManager.GetText( "OK" ), string.Empty );
			yield return StartCoroutine( box.show() );		
			box.close();			
			
			// Finishes through the base class's positive-button handler after the success message
			// closes.
			onClickBtnPositive();
		}
	}
	
}
