/*
 * Shows a notice inside a popup whose content appears in an inline web view. setContent has to be
 * called first, because setText, onClickBtnPositive, coLoadContents and show all read the stored
 * notice table. A notice with a "link" table gets a link button and a close button; without one
 * the popup shows only OK. The show coroutine sizes the web view to the panel's bounds and waits
 * for a button press before closing it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using KKUnityExtension;

public class InvitationEventPanelController : UIMCSMessageBox
{
	public UIGrid grid;
	public UIDraggablePanel scrollPanel;


	public bool contentsLoaded;

	public string positiveLink;
	public UILabel lblText;


	/// <summary>
	/// Set only by setContent; it is indexed by "link", "id" and "contents".
	/// </summary>
	Hashtable notice;



	public void OnEnable () {

	}

	public void OnDisable()
	{
		base.OnDisable();
	}


	void Start () {	
		base.Start();
		contentsLoaded = false;
	}



	/// <summary>
	/// The incoming button titles are overwritten in both branches. They come from the link table
	/// or from text keys.
	/// </summary>
	public void setText(string title, string body,string positiveBtnTitle,string negativeBtnTitle)
	{
		lblTitle.text = title;
		lblBody.text = body;

		Hashtable link = notice["link"] as Hashtable;
		bool noLink = (link == null);
		if(noLink)
		{
			positiveBtnTitle = TextManager.GetText("DIALOG_OK");
			negativeBtnTitle = string.Empty;

			if(btnPositive)
			{
				btnPositive.setTitle(positiveBtnTitle);
			}
			
			if(btnNegative)
			{
				btnNegative.setTitle(negativeBtnTitle);
			}
			
			if(negativeBtnTitle.Equals(string.Empty) || negativeBtnTitle == null)
			{
				btnNegative.gameObject.SetActive(false);
				btnPositive.gameObject.transform.localPosition = new Vector3(0, btnPositive.gameObject.transform.localPosition.y, btnPositive.gameObject.transform.localPosition.z);
			}
			
			// Hiding the positive button also moves the body label 20 world units down.
			if(positiveBtnTitle.Equals (string.Empty) || positiveBtnTitle == null)
			{
				btnPositive.gameObject.SetActive(false);
				
				lblBody.transform.position += Vector3.down * 20;
			}
		}
		else
		{
			// The link's "url" is kept in positiveLink and "btn_title" becomes the positive
			// button's text.
			positiveLink = link["url"].ToString();
			negativeBtnTitle = TextManager.GetText("INVITATION_EVENT_POPUP_CLOSE_BTN_TITLE");
			positiveBtnTitle = link["btn_title"].ToString();
			if(btnPositive)
			{
				btnPositive.setTitle(positiveBtnTitle);
			}
			
			if(btnNegative)
			{
				btnNegative.setTitle(negativeBtnTitle);
			}
			
			if(negativeBtnTitle.Equals(string.Empty) || negativeBtnTitle == null)
			{
				btnNegative.gameObject.SetActive(false);
				btnPositive.gameObject.transform.localPosition = new Vector3(0, btnPositive.gameObject.transform.localPosition.y, btnPositive.gameObject.transform.localPosition.z);
			}
			
			if(positiveBtnTitle.Equals (string.Empty) || positiveBtnTitle == null)
			{
				btnPositive.gameObject.SetActive(false);
				
				lblBody.transform.position += Vector3.down * 20;
			}
		}
		
	}

	/// <summary>
	/// Setting btnPressed ends the wait loop in show. The result is link when the notice carries a
	/// link table, otherwise positive.
	/// </summary>
	void onClickBtnPositive()
	{
		btnPressed = true;

		Hashtable link = notice["link"] as Hashtable;
		bool noLink = (link == null);
		if(noLink)
		{
			dialogResult = UIMCS_MESSAGEBOX_RESULT.positive;
		}
		else
		{
			dialogResult = UIMCS_MESSAGEBOX_RESULT.link;
		}
	}

	IEnumerator coLoadContents()
	{
		// Sends "loadImg" with the notice id to the scroll panel and its children.
		// DontRequireReceiver lets the call pass when no child handles it.
		scrollPanel.gameObject.BroadcastMessage("loadImg",notice["id"].ToString(),SendMessageOptions.DontRequireReceiver);
		yield return null;
	}
	
	public void setContent(Hashtable notice)
	{
		this.notice = notice;
	}
	
	

	/// <summary>
	/// The loading indicator is turned on and off across two frames before the popup scales up from
	/// 0.6 and fades in over 0.3 s.
	/// </summary>
	public IEnumerator show()
	{
		KKHomeTools.setLoading(true);
		yield return null;

		btnPressed = false;
		KKHomeTools.setLoading(false);
		yield return null;


		
		AudioController.Play("loading_panel");

		iTween.ScaleFrom(pnlMessageBox.gameObject,iTween.Hash("scale",Vector3.one*0.6f,"time",0.3f,"easetype","spring"));
		iTween.ValueTo(gameObject,iTween.Hash("from",0,"to" ,1, "time", 0.3f, "onupdate","OnFadeInUpdate"));

		print("screen :" + Screen.width + "," + Screen.height + " : " + Screen.dpi);

		// The web view rectangle comes from the bounds component's corners. For example, a
		// top-left of (40,100) and a bottom-right of (680,1180) give a 640 by 1080 view at
		// (40,100). bnd holds the leftmost and rightmost x.
		Vector2 lt = GetComponent<BRANELORWebViewBounds>().getLTPosition();
		Vector2 rb = GetComponent<BRANELORWebViewBounds>().getRBPosition();
		Vector2 bnd = new Vector2(GetComponent<BRANELORWebViewBounds>().getMostLeftPosition().x, GetComponent<BRANELORWebViewBounds>().getMostRightPosition().x);


		BRANELORSysUtil.showInlineWebView(notice["contents"] as string,(int)(lt.x),(int)(lt.y),(int)(rb.x-lt.x),(int)(rb.y-lt.y), bnd);

		// wait for btn press
		
		while(!btnPressed)
		{
			yield return null;
		}
		
		
		// The web view is closed only after a button press has ended the loop.
		BRANELORSysUtil.closeInlineWebView();
	}

}
