/*
 * Displays a notice page in a UniWebView placed over the popup. The caller sets the data with
 * setContent or setWebViewPageURL and may call setText. It then runs show, or showAndCloseAtUrl,
 * which toggles loading indicators for a few frames, creates the web view with its event handlers
 * if the object has none, insets its top edge and loads notice["contents"]. show then waits each
 * frame until btnPressed is set and tears the web view down. The page can trigger cancelDialog by
 * sending a "close" message or by finishing a load at a URL that starts with resultPageUrl.
 */
using UnityEngine;
using System.Collections;
using KKUnityExtension;

public class NoticePanelController : UIMCSMessageBox {
	
	public UIGrid grid;	
	public UIDraggablePanel scrollPanel;
	public bool contentsLoaded;	
	public string positiveLink;
	public bool displayHTMLDoucmentTitleToWindowTitleBar;
	public bool closeWindowAtResultPage;
	public string resultPageUrl;
	public float closeDelayAtResultPage;
	
	Hashtable notice;
	
	private UniWebView _webView;
	/// <summary>
	/// Divisor for the top inset. Start sets it to 1, so the inset is Screen.height minus the
	/// top-left y.
	/// </summary>
	int uiFactor;
	private string _errorMessage;
	
	public bool closeOnBackground;
	
	// Use this for initialization
	void Start () {
		uiFactor=1;
		contentsLoaded=false;
		base.Start();
	}
	
	/// <summary>
	/// The title is replaced only when it is non-empty. A "link" entry in the notice supplies the
	/// positive button title from "btn_title" and stores its "url" in positiveLink. An empty button
	/// title hides the positive button and moves the body down 20 units. The notice must be set
	/// beforehand, because it is indexed directly.
	/// </summary>
	public void setText(string title,string body,string positiveBtnTitle,string negativeBtnTitle){
		if(lblTitle && title!=null && !title.Equals(string.Empty)){
			lblTitle.text=title;
		}
		
		if(lblBody){
			lblBody.text=body;
		}
		
		Hashtable link=notice["link"] as Hashtable;
		if(link==null){
			if(btnPositive){				
				btnPositive.setTitle(positiveBtnTitle);
			}
			
			if(btnPositive!=null){
				if(positiveBtnTitle==null || positiveBtnTitle.Equals(string.Empty)){
					btnPositive.gameObject.SetActive(false);			
					lblBody.transform.position+=(Vector3.down*20f);
				}
			}
		}else{
			positiveLink=link["url"].ToString();
			 positiveBtnTitle=link["btn_title"].ToString();
			if(btnPositive){				
				btnPositive.setTitle(positiveBtnTitle);
			}
			
			if(positiveBtnTitle.Equals(string.Empty) || positiveBtnTitle==null){
				
				btnPositive.gameObject.SetActive(false);			
				lblBody.transform.position+=(Vector3.down*20f);
			}
		}
	}
	
	/// <summary>
	/// Marks the dialog as answered. The result is link when the notice has a "link" entry and
	/// positive otherwise.
	/// </summary>
	void onClickBtnPositive(){
		btnPressed=true;
		Hashtable link=notice["link"] as Hashtable;
		if(link==null){
			dialogResult=UIMCS_MESSAGEBOX_RESULT.positive;
		}else{
			dialogResult=UIMCS_MESSAGEBOX_RESULT.link;
		}
	}
	
	
	IEnumerator coLoadContents(){
		scrollPanel.gameObject.BroadcastMessage("loadImg",notice["id"].ToString(),SendMessageOptions.DontRequireReceiver);
		yield return null;
	}
	
	public void setContent(Hashtable notice){
		this.notice=notice;
	}
	
	public void setWebViewPageURL(string url){
		// Replaces any earlier notice with one that holds only the URL, so setText shows the plain
		// positive button.
		notice=new Hashtable();
		notice.Add("contents",url);		
	}
	
	/// <summary>
	/// Arms the auto-close: once a loaded page's URL starts with resultPageUrl, the dialog closes
	/// after delay seconds.
	/// </summary>
	public IEnumerator showAndCloseAtUrl(string resultPageUrl, float delay = 0){
		closeDelayAtResultPage=delay;
		this.resultPageUrl=resultPageUrl;
		closeWindowAtResultPage=true;
		yield return StartCoroutine(show());
	}
	
	public IEnumerator show(){
		fireWinOpen();
		alertSnd();
		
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
		
		Vector2 lt=GetComponent<BRANELORWebViewBounds>().getLTPosition();
		Vector2 rb=GetComponent<BRANELORWebViewBounds>().getRBPosition();
		
		Vector2 bnd=new Vector2(GetComponent<BRANELORWebViewBounds>().getMostLeftPosition().x,GetComponent<BRANELORWebViewBounds>().getMostRightPosition().x);
		
		_webView=GetComponent<UniWebView>();
        
        // A newly added UniWebView gets its event handlers here. They are detached again when the
        // view is torn down.
        if(_webView==null)
        {
        	_webView = gameObject.AddComponent<UniWebView>();
        
	        _webView.OnReceivedMessage += OnReceivedMessage;
	        _webView.OnLoadComplete += OnLoadComplete;
	        _webView.OnWebViewShouldClose += OnWebViewShouldClose;		
			_webView.OnEvalJavaScriptFinished += OnEvalJavaScriptFinished;        
        }        
        
        // Example: with Screen.height 1920 and lt.y 1600, the top inset is 320, so the web view
        // starts 320 pixels below the top of the screen.
        int topInset=(int)((Screen.height-lt.y)/(1*uiFactor));
		
		_webView.insets=new UniWebViewEdgeInsets(
			topInset,
			0,
			0,
			0
		);
        _webView.url = notice["contents"] as string;
		_webView.Load();

         _errorMessage=null;
         // Polls each frame until a button handler sets btnPressed. After that the web view is
         // hidden, unsubscribed and destroyed.
         while(!btnPressed){
			yield return null;		
		}		
		
		if(_webView!=null){
			_webView.Hide();
			_webView.OnReceivedMessage -= OnReceivedMessage;
			_webView.OnLoadComplete -= OnLoadComplete;
			_webView.OnWebViewShouldClose -= OnWebViewShouldClose;
			_webView.OnEvalJavaScriptFinished-=OnEvalJavaScriptFinished;
			Destroy(_webView);
			_webView=null;	
		}		
	}
	
	void OnApplicationPause(bool pauseStatus){
		// When the app goes to the background with closeOnBackground set, the web view is torn
		// down the same way. The dialog then closes without its pop animation.
		if(closeOnBackground && pauseStatus){
			if(_webView!=null){
				_webView.Hide();
				_webView.OnReceivedMessage -= OnReceivedMessage;
				_webView.OnLoadComplete -= OnLoadComplete;
				_webView.OnWebViewShouldClose -= OnWebViewShouldClose;
				_webView.OnEvalJavaScriptFinished-=OnEvalJavaScriptFinished;
				Destroy(_webView);
				_webView=null;	
			}		
			
			disablePopAnimation=true;
			this.close();
		}
	}
	
	
	private void OnLoadComplete(UniWebView webView, bool success, string errorMessage){
        if (success){
        	webView.Show();
        	if (displayHTMLDoucmentTitleToWindowTitleBar) {        		
        		webView.EvaluatingJavaScript("document.title");	
        	}
        	
        	print ("webView.currentUrl:"+webView.currentUrl);
        	print ("resultPageUrl:"+resultPageUrl);
        	print ("s"+webView.currentUrl.StartsWith(resultPageUrl));
        	// An empty resultPageUrl disables this auto-close check.
        	if(closeWindowAtResultPage && !resultPageUrl.Equals(string.Empty) && webView.currentUrl.StartsWith(resultPageUrl)){
        		StartCoroutine(coCloseWindow(closeDelayAtResultPage));
        	}
        } else {
            Debug.Log("Something wrong in webview loading: " + errorMessage);
		}
    }
	
	private IEnumerator coCloseWindow(float delay){
		yield return new WaitForSeconds(delay);
		cancelDialog();
	}
    
    private void OnEvalJavaScriptFinished(UniWebView webView,string result){
		Debug.Log("js result: "+result);
		// The evaluated document.title becomes the dialog title when
		// displayHTMLDoucmentTitleToWindowTitleBar is on.
		lblTitle.text=result;
	}
	
    private bool OnWebViewShouldClose(UniWebView webView) {
    	print ("OnWebViewShouldClose");
        // Only the view this panel owns is allowed to close. Dropping the reference means show no
        // longer hides or destroys it afterwards.
        if (webView == _webView) {
            _webView = null;
            return true;
        }
        return false;
    }
    
    private void OnReceivedMessage(UniWebView webView, UniWebViewMessage message) {
    	Debug.Log(message.rawMessage);

        // The page asks the dialog to close by sending a message whose path is "close".
        if (string.Equals(message.path, "close")) {
            cancelDialog();
        }
    }	
}
