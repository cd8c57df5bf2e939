/*
 * Shows a server-offline message together with an inline web page. setText fills the title and
 * body and always produces a single OK button: the negative button is hidden and the positive one
 * is centred horizontally. show toggles loading indicators for a few frames and plays scale and
 * fade-in tweens. It then opens an inline web view, sized to the BRANELORWebViewBounds rectangle,
 * for the page given to setContent. It waits for btnPressed and then closes the web view.
 */
using UnityEngine;
using System.Collections;
using KKUnityExtension;

public class ServerOfflinePanelController : UIMCSMessageBox {
	
	public UIGrid grid;	
	public UIDraggablePanel scrollPanel;
	public bool contentsLoaded;	
	public string positiveLink;
	
	string notice;
	
	public UILabel lblText;
	
	public void OnEnable(){	
	}
	
	public void OnDisable(){	
		base.OnDisable();
	}
	
	


	// Use this for initialization
	void Start () {
		base.Start();
		contentsLoaded=false;
	}
	
	public void setText(string title,string body, string positiveBtnTitle,string negativeBtnTitle){
		lblTitle.text=title;
		lblBody.text=body;
		
		Hashtable link=null;
		// link is set to null just above, so this branch always runs. The OK title from
		// TextManager replaces whatever title the caller passed.
		if(link==null){
			positiveBtnTitle=TextManager.GetText("DIALOG_OK");
			negativeBtnTitle=string.Empty;
			if(btnPositive){				
				btnPositive.setTitle(positiveBtnTitle);
			}
			
			if(btnNegative){
				btnNegative.setTitle(negativeBtnTitle);			
			}
			
			if(negativeBtnTitle.Equals(string.Empty) || negativeBtnTitle==null){
				btnNegative.gameObject.SetActive(false);
				
				// Keeps y and z and sets x to 0, which centres the lone positive button within its
				// parent.
				btnPositive.gameObject.transform.localPosition=new Vector3(0,btnPositive.gameObject.transform.localPosition.y,btnPositive.gameObject.transform.localPosition.z);
			}
			if(positiveBtnTitle.Equals(string.Empty) || positiveBtnTitle==null){
				btnPositive.gameObject.SetActive(false);			
				lblBody.transform.position+=(Vector3.down*20f);
			}
		}else{
			positiveLink=link["url"].ToString();
			 positiveBtnTitle=link["btn_title"].ToString();
			if(btnPositive){				
				btnPositive.setTitle(positiveBtnTitle);
			}
			
			if(btnNegative){
				btnNegative.setTitle(negativeBtnTitle);			
			}
			
			if(negativeBtnTitle.Equals(string.Empty) || negativeBtnTitle==null){
				btnNegative.gameObject.SetActive(false);
				btnPositive.gameObject.transform.localPosition=new Vector3(0,btnPositive.gameObject.transform.localPosition.y,btnPositive.gameObject.transform.localPosition.z);
			}
			
			if(positiveBtnTitle.Equals(string.Empty) || positiveBtnTitle==null){
				btnPositive.gameObject.SetActive(false);			
				lblBody.transform.position+=(Vector3.down*20f);
			}
		}
	}
	
	void onClickBtnPositive(){
		btnPressed=true;
		Hashtable link=null;
		if(link==null){
			// Because link is null, positive is the only result this handler sets.
			dialogResult=UIMCS_MESSAGEBOX_RESULT.positive;
		}else{
			dialogResult=UIMCS_MESSAGEBOX_RESULT.link;
		}
	}
	
	public void setContent(string noticepage){
		notice=noticepage;
	}
	
	public IEnumerator show(){
		if(EulaSceneController.instance){
			EulaSceneController.instance.setLoading(true);
		}
		
		
		if(BRANELORHomeController.instance){
			KKHomeTools.setLoading(true);
		}
		yield return null;
		
		btnPressed=false;
		
		yield return null;
		
		if(EulaSceneController.instance){
			EulaSceneController.instance.setLoading(false);
		}
		
		if(BRANELORHomeController.instance){
			KKHomeTools.setLoading(false);
		}		
		yield return null;		
		yield return null;
		
		
		// The panel springs up from 60% scale, while OnFadeInUpdate receives values from 0 to 1
		// over 0.3 seconds.
		iTween.ScaleFrom(pnlMessageBox.gameObject,iTween.Hash("scale",Vector3.one*0.6f,"time",0.3f,"easetype","spring"));
		iTween.ValueTo(this.gameObject,iTween.Hash("from",0,"to",1,"time",0.3f,"onupdate","OnFadeInUpdate"));
		
		print ("screen :"+Screen.width+","+Screen.height+" : "+Screen.dpi);
		
		
		Vector2 lt=GetComponent<BRANELORWebViewBounds>().getLTPosition();
		Vector2 rb=GetComponent<BRANELORWebViewBounds>().getRBPosition();
		
		Vector2 bnd=new Vector2(GetComponent<BRANELORWebViewBounds>().getMostLeftPosition().x,GetComponent<BRANELORWebViewBounds>().getMostRightPosition().x);
		
		// Width and height are the difference between the bottom-right and top-left points. For
		// example, lt (100,200) and rb (980,1600) give an 880 by 1400 view.
		BRANELORSysUtil.showInlineWebView(notice,(int)lt.x,(int)lt.y,(int)(rb.x-lt.x),(int)(rb.y-lt.y),bnd);
		// A button handler must set btnPressed before the inline web view is closed.
		while(!btnPressed){
			yield return null;		
		}		
		
		BRANELORSysUtil.closeInlineWebView();
	}
}
