/*
 * Shows a notice dialog whose title, body and buttons come from setText and whose link data comes
 * from setContent. A positive click reports either a plain positive result or a link result
 * carrying the URL.
 */
using UnityEngine;
using System.Collections;
using KKUnityExtension;

public class UIMCSTextNoticeMessageBox : UIMCSMessageBox {
	
	public string positiveLink;
	
	// button index mapping to  {"text": "확인", "link": {"url": "somewhere over rainvbow", type: "notice"} }
	private Hashtable notice;
	
	public void setText(	string title, string body, string positiveBtnTitle, string negativeBtnTitle ){
		if ( title != null && title.Equals(string.Empty) == false ){
			lblTitle.text = title;
		} else {
			lblTitle.text = TextManager.GetText("P__RA_NO__TITLE");// "이벤트 및 공지"
		}	
		lblBody.text = body;
		
		// With both titles empty, the positive button falls back to the localized OK text, so the
		// dialog still has a button.
		if (string.IsNullOrEmpty(positiveBtnTitle) && string.IsNullOrEmpty(negativeBtnTitle) ){
			positiveBtnTitle = TextManager.GetText("DIALOG_OK");
		}
		if (btnPositive){
			btnPositive.setTitle(positiveBtnTitle);
			// Hiding one button moves the other to x 0 so it sits centred.
			if ( positiveBtnTitle == null || positiveBtnTitle.Equals(string.Empty)){
				btnPositive.gameObject.SetActive(false);
				btnNegative.gameObject.transform.localPosition = 
					new Vector3(0, btnNegative.gameObject.transform.localPosition.y, btnNegative.gameObject.transform.localPosition.z);               
			}
		}
		if (btnNegative) {
			btnNegative.setTitle(negativeBtnTitle);
			if ( negativeBtnTitle == null || negativeBtnTitle.Equals(string.Empty) ){
				btnNegative.gameObject.SetActive(false);
				btnPositive.gameObject.transform.localPosition = 
					new Vector3(0, btnPositive.gameObject.transform.localPosition.y, btnPositive.gameObject.transform.localPosition.z);                
			}
		}
	}
	
	public void setContent( Hashtable notice){
		this.notice = notice;
	}
	
	void onClickBtnPositive(){
		btnPressed = true;
		
		// URL 값이 존재하면.
		if ( (notice[ "link" ] as Hashtable) == null ){
			dialogResult = UIMCS_MESSAGEBOX_RESULT.positive;
		} else {
			positiveLink = (notice[ "link" ] as Hashtable)["url"] as string;
			dialogResult = UIMCS_MESSAGEBOX_RESULT.link;
		}
	}
	
	public override void close(){
		// some imageButtons has texture. destroy it to release memory
		BroadcastMessage("destroyImg", SendMessageOptions.DontRequireReceiver);
		
		base.close();
	}

	
}
