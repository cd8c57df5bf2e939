/*
 * Shows a web page inside a message-box window and waits until a button press or a page-driven
 * close ends it. The caller first supplies a table through setContent or setWebViewPageURL; its
 * "contents" entry is the URL. setText reads the same table's "link" entry, so the table must be
 * set before either setText or show runs. show creates or reuses a UniWebView, sets its top edge
 * from the window's bounds, loads the URL and polls btnPressed every frame before tearing the view
 * down. Page messages, load results and app pauses can also end the dialog, optionally once a
 * given result page is reached.
 */
using UnityEngine;
using System.Collections;
using System;
using KKUnityExtension;

public class CareOKWebviewPanelController : UIMCSMessageBox {
	
	public  UIGrid grid;
	
	public  UIDraggablePanel scrollPanel;
	
	public  bool contentsLoaded;
	
	/// <summary>
	/// Filled from the notice's "link" table in setText when that table exists.
	/// </summary>
	public string positiveLink;
	
	/// <summary>
	/// When true, each successful load asks the page for document.title, and
	/// OnEvalJavaScriptFinished writes the answer into the title label.
	/// </summary>
	public bool displayHTMLDoucmentTitleToWindowTitleBar;
	
	/// <summary>
	/// With resultPageUrl and closeDelayAtResultPage, this makes OnLoadComplete cancel the dialog
	/// once a loaded URL starts with resultPageUrl; showAndCloseAtUrl sets all three.
	/// </summary>
	public bool closeWindowAtResultPage;
	
	public string resultPageUrl;
	
	public float closeDelayAtResultPage;

    private Hashtable notice;

    private UniWebView _webView;

    /// <summary>
    /// Divisor for the top inset in show; Start sets it to 1, so the inset is in screen pixels.
    /// </summary>
    private int uiFactor;

    private string _errorMessage;
	
	//close webview on app pause
	public bool closeOnBackground;

    private void OnEnable(){
		// OnDisable removes these with the same handler methods; delegate removal matches by
		// target and method, so the new Action instances still detach.
		IOSMPPlayerEventListener.OnIOSMPPlayerOpen +=  new Action (HandleOnIOSMPPlayerOpen);
		IOSMPPlayerEventListener.OnIOSMPPlayerClose +=  new Action (HandleOnIOSMPPlayerClose);
		
		BRANELORWechatManager.OnWechatShareSucceeded +=  new Action (HandleOnWechatShareSucceeded); 
	}
	
	/// <summary>
	/// Background music stops while the native movie player is open and resumes when it closes.
	/// </summary>
	private void HandleOnIOSMPPlayerClose (){
		BRANELORAudioManager.instance.toggleBGM(true);
	}
	
	private void HandleOnIOSMPPlayerOpen (){
		BRANELORAudioManager.instance.toggleBGM(false);
	}
	
	private void OnDisable(){
		IOSMPPlayerEventListener.OnIOSMPPlayerOpen -=  new Action (HandleOnIOSMPPlayerOpen);
		IOSMPPlayerEventListener.OnIOSMPPlayerClose -=  new Action (HandleOnIOSMPPlayerClose);
		BRANELORWechatManager.OnWechatShareSucceeded -=  new Action (HandleOnWechatShareSucceeded); 
	}

    private void Start(){
		uiFactor = 1;
        contentsLoaded = false;
        base.Start();
    }
    /// <summary>
    /// The notice must already be set, because the "link" lookup indexes it directly. Without a
    /// link, the given positive title is used, and a null or empty title hides the button and moves
    /// the body down 20 units. With a link, the URL and button title come from the link table and
    /// replace the argument.
    /// </summary>
    public void setText(string title, string body, string positiveBtnTitle, string negativeBtnTitle){
        if (lblTitle && title != null && !title.Equals(string.Empty)){
            lblTitle.text = title;
        }

        if (lblBody){
            lblBody.text = body;
        }

        Hashtable linkInfo = notice["link"] as Hashtable;
        if (linkInfo == null){
            if (btnPositive){
                btnPositive.setTitle(positiveBtnTitle);
            }

            if (btnPositive != null){
                if (positiveBtnTitle == null || positiveBtnTitle.Equals(string.Empty)){
                    btnPositive.gameObject.SetActive(false);
                    lblBody.transform.position += Vector3.down * 20f;
                }
            }
        } else {
            positiveLink = linkInfo["url"].ToString();
            positiveBtnTitle = linkInfo["btn_title"].ToString();

            if (btnPositive){
                btnPositive.setTitle(positiveBtnTitle);
            }
            if (positiveBtnTitle.Equals(string.Empty) || positiveBtnTitle == null){
                btnPositive.gameObject.SetActive(false);
                lblBody.transform.position += Vector3.down * 20f;
            }
        }
    }
    /// <summary>
    /// The result is link rather than positive when the notice carries a link table, so the caller
    /// can tell the two apart.
    /// </summary>
    private void onClickBtnPositive(){
        btnPressed = true;
        Hashtable linkInfo = notice["link"] as Hashtable;
        if (linkInfo == null){
            this.dialogResult = UIMCS_MESSAGEBOX_RESULT.positive;
        } else {
            this.dialogResult = UIMCS_MESSAGEBOX_RESULT.link;
        }
    }
    IEnumerator coLoadContents(){
        // Every component under the scroll panel with a loadImg method gets the notice's id;
        // objects without that method are skipped.
        scrollPanel.gameObject.BroadcastMessage("loadImg", notice["id"].ToString(), SendMessageOptions.DontRequireReceiver);
        yield return null;
    }
	
	public void setContent(Hashtable notice){
        this.notice = notice;
    }
	
	/// <summary>
	/// Replaces any earlier notice, so a later setText finds no "link" entry and keeps the given
	/// button title.
	/// </summary>
	public void setWebViewPageURL(string url){
		notice = new Hashtable ();
		notice.Add("contents", url);
	}
	
	/// <summary>
	/// The close-at-result-page fields are set before show, so OnLoadComplete already sees them on
	/// the first load.
	/// </summary>
	public IEnumerator showAndCloseAtUrl(string resultPageUrl, float delay){
		closeDelayAtResultPage = delay;
		this.resultPageUrl = resultPageUrl;
		closeWindowAtResultPage = true;
		yield return StartCoroutine(show());
	}

    public IEnumerator show(){
        this.fireWinOpen();
        this.alertSnd();
		
        yield return null;
		
        // btnPressed is cleared only after one frame has passed, so a press recorded before that
        // frame is discarded.
        btnPressed = false;
        yield return null;
        yield return null;

        yield return null;
        Vector2 lt = this.GetComponent<BRANELORWebViewBounds>().getLTPosition();
        Vector2 rb = this.GetComponent<BRANELORWebViewBounds>().getRBPosition();
        Vector2 bnd = new Vector2(this.GetComponent<BRANELORWebViewBounds>().getMostLeftPosition().x, this.GetComponent<BRANELORWebViewBounds>().getMostRightPosition().x);
        _webView = this.GetComponent<UniWebView>();
		// An existing UniWebView on the object is reused as it is; only a newly added one gets
		// configured and wired to the four callbacks.
		if (_webView == null) {
			_webView = this.gameObject.AddComponent<UniWebView>();
			_webView.zoomEnable = false;
			_webView.bouncesEnable = false;

			_webView.OnReceivedMessage += OnReceivedMessage;
			_webView.OnLoadComplete += OnLoadComplete;
			_webView.OnWebViewShouldClose += OnWebViewShouldClose;
			_webView.OnEvalJavaScriptFinished += OnEvalJavaScriptFinished;
		}
        // Inset is the distance from the screen top to the window's top-left point, divided by
        // uiFactor: for example, Screen.height 1920 and lt.y 1600 give 320.
        int topInset = (int)((Screen.height - lt.y) / (1 * uiFactor));
        _webView.insets = new UniWebViewEdgeInsets(topInset, 0, 0, 0);
        // A missing "contents" key yields null through the as cast.
        _webView.url = notice["contents"] as string;
        _webView.Load();

        _errorMessage = null;

        // Waits here, with the page showing, until onClickBtnPositive or the base class sets
        // btnPressed.
        while (!btnPressed){
            yield return null;
        }

        // _webView is already null if OnWebViewShouldClose or OnApplicationPause ran first, and
        // then this teardown is skipped.
        if (_webView != null){
            _webView.Hide();

            _webView.OnReceivedMessage -= OnReceivedMessage;
            _webView.OnLoadComplete -= OnLoadComplete;
            _webView.OnWebViewShouldClose -= OnWebViewShouldClose;
            _webView.OnEvalJavaScriptFinished -= OnEvalJavaScriptFinished;
            Destroy(_webView);
            _webView = null;
        }
    }
	
	void OnApplicationPause(bool pauseStatus){
		// Acts only on going to background with closeOnBackground set: the view is torn down as in
		// show, and the window closes without its pop animation.
		if(closeOnBackground && pauseStatus){
			if(_webView != null){
	            _webView.Hide();
	
	            _webView.OnReceivedMessage -= OnReceivedMessage;
	            _webView.OnLoadComplete -= OnLoadComplete;
	            _webView.OnWebViewShouldClose -= OnWebViewShouldClose;
	            _webView.OnEvalJavaScriptFinished -= OnEvalJavaScriptFinished;
	            Destroy(_webView);
	            _webView = null;
	        }
			disablePopAnimation = true;
			this.close();				
		}
	}

    /// <summary>
    /// The view is shown only after a successful load; a failure is just logged.
    /// </summary>
    private void OnLoadComplete(UniWebView webView, bool success, string errorMessage)
    {
        if (success) {
            webView.Show();

            if(displayHTMLDoucmentTitleToWindowTitleBar)
                webView.EvaluatingJavaScript("document.title");
			print ("webView.currentUrl:" + webView.currentUrl);
			print ("resultPageUrl:" + resultPageUrl);
			
			print ("s" + webView.currentUrl.StartsWith(resultPageUrl));
			// An empty resultPageUrl turns the check off; otherwise any URL beginning with it
			// starts the delayed close.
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
	
    private void OnEvalJavaScriptFinished(UniWebView webView, string result)
    {
        Debug.Log("js result: " + result);
        lblTitle.text = result;
    }

    /// <summary>
    /// Only the view this panel owns is accepted. Clearing _webView first keeps show from hiding
    /// and destroying it a second time.
    /// </summary>
    private bool OnWebViewShouldClose(UniWebView webView)
    {
		print ("OnWebViewShouldClose");
        if (webView == _webView) {
            _webView = null;
            cancelDialog();
            ImmersiveMode.AddCurrentActivity();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Dispatches on message.path (close, request_photo, player_event, share_event); any other path
    /// is only logged.
    /// </summary>
    private void OnReceivedMessage(UniWebView webView, UniWebViewMessage message)
    {
        Debug.Log(message.rawMessage);

        if (string.Equals(message.path, "close")) {
            cancelDialog();
            ImmersiveMode.AddCurrentActivity();
        } else if (string.Equals(message.path, "request_photo")) {
			// The dialog is cancelled first; then registered users go to photo editing and others
			// to finishing signup.
			cancelDialog();
            if (DrariTix.WebviewManager.instance.isRegisterd){

				DrariTix.WebviewManager.instance.editProfilePhoto();
                cancelDialog();
            } else {

				DrariTix.WebviewManager.instance.finalizeSignup();
            }
		}else if (string.Equals(message.path, "player_event")) {
			// An open action plays the given url in aspect-fit mode; a close action only restores
			// immersive mode.
			if (string.Equals("open", message.args["action"])) {
			    string url = message.args["url"];
				BRANELORSysUtil.p("playing url:" + url);
	            if (url != null) {
		            EtceteraAndroid.playMovie(url, 0, true, EtceteraAndroid.ScalingMode.AspectFit, true);
				}
			}else if (string.Equals("close", message.args["action"])) {
				ImmersiveMode.AddCurrentActivity();
			}
        }else if (string.Equals(message.path, "share_event")) {
			// The share link is built from the message's code argument and sent with titles from
			// BD_ShareMessageManager.
			string linkUrl = string.Format("http://cloudapp.example/app/home/share/{0}", message.args["code"]);
			StartCoroutine(coShareLink(linkUrl, BD_ShareMessageManager.getShareTitle(), BD_ShareMessageManager.getShareMsgForTitle()));
        }
    }

	private IEnumerator coShareLink(string linkUrl, string shareTitle, string shareMsg){
		print("start wechat share");
		BRANELORWechatManager.instance.shareLink(linkUrl, shareTitle, shareMsg);
		yield return null;
	}
	
	/// <summary>
	/// A completed share closes this dialog and then notifies the player data.
	/// </summary>
	void HandleOnWechatShareSucceeded ()
	{
		cancelDialog();
		BD_PlayerData.instance.BRANELORWechatManager_OnWechatShareSucceeded(); 
	}
}
