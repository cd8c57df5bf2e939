/*
 * A share, download and login button panel that listens for WeChat share success while enabled and
 * turns it into a reward flow. refresh sets the label text and button visibility from the behavior
 * setting, the Facebook session and the play mode, and in sing-along mode a download button
 * replaces share. Sharing in sing-along mode goes through onClickShare: in link mode it first
 * checks registration (and a stored expiry date) before saving the recording to the photo roll,
 * and in screenshot mode it shares a screenshot. Story mode shares a fixed link through
 * BRANELORWechatManager. The success handler shows a thank-you box and can open a registration web
 * form signed with an MD5 session value.
 */
using System.Collections;
using UnityEngine;

using Prime31;

public class UIMCS_Panel_WechatLoginBtns : MonoBehaviour 
{
	/// <summary>
	/// In login and post modes, refresh uses loginBtn and logoutBtn without null checks; dialog
	/// mode lets them be left empty.
	/// </summary>
	public GameObject loginBtn;
	public GameObject logoutBtn;
	public GameObject shareBtn;
	/// <summary>
	/// Optional; when set, Start shows it only in sing-along mode.
	/// </summary>
	public GameObject shareBtnForWechat;
    /// <summary>
    /// An empty value makes onClickSubmitScore use a plain show; any other value goes to
    /// showAndCloseAtUrl. It must not be null, because Equals is called on it.
    /// </summary>
    public string closeWebViewUrl;
	/// <summary>
	/// When both shareBtn and downloadBtn are set, refresh keeps exactly one of them active
	/// depending on the play mode.
	/// </summary>
	public GameObject downloadBtn;

	public enum BEHAVIOR {
		login,
		post,
		dialog,
	}
	public BEHAVIOR behavior;

	public enum SHARE {
		link,
		screenshot,
	}
	/// <summary>
	/// Chooses between the registration and photo-roll path (link) and screenshot sharing in
	/// onClickShare.
	/// </summary>
	public SHARE share;
    public string storeURL;
    private string store_path;

    /// <summary>
    /// Optional; refresh sets it to "SaveSubmit" text in sing-along mode and to "Shares" text
    /// otherwise.
    /// </summary>
    public UILabel label;

    private bool capturing = false;

    /// <summary>
    /// Sets the category code used after a WeChat share succeeds: none sends "N", title sends "S"
    /// with "Wechat", and score sends "G" with the current game score.
    /// </summary>
    public enum ShareRewardType
    {
        none,
        title,
        score,
    }

    public ShareRewardType shareType;

    public void OnEnable()
    {
        // Subscribing here and removing in OnDisable means the handler is registered once per
        // enable and gets no callbacks while the panel is disabled or destroyed.
        BRANELORWechatManager.OnWechatShareSucceeded += HandleOnWechatShareSucceeded;
    }

    public void OnDisable()
    {
        BRANELORWechatManager.OnWechatShareSucceeded -= HandleOnWechatShareSucceeded;
    }

    void Awake() {

    }

    void Start () {

		if( shareBtnForWechat != null )
		{
			// Only the WeChat button depends on the play mode here; the panel itself stays active.
			shareBtnForWechat.gameObject.SetActive( BD_VideoManager.instance.playMode == BD_VideoManager.PLAY_MODE.sing_along );
		}
		
		refresh();

	}

	public void refresh() {

		if( label != null )
		{
			if( BD_VideoManager.instance.playMode == BD_VideoManager.PLAY_MODE.sing_along  )
			{
				label.text = TextManager.GetText("SaveSubmit");
			}else{
				label.text = TextManager.GetText("Shares");
			}
		}

		print(" BEHAVIOR.login : " + BEHAVIOR.login);

		if( behavior == BEHAVIOR.login ) {
			loginBtn.SetActive( true );
			logoutBtn.SetActive( true );
			// Both buttons were switched on above, and now just one stays active depending on the
			// Facebook session.
			loginBtn.SetActive( !(FacebookCombo.isSessionValid()) );
			logoutBtn.SetActive( FacebookCombo.isSessionValid() );
			shareBtn.SetActive( false );
		}else if( behavior == BEHAVIOR.post ) {
			loginBtn.SetActive( false );
			logoutBtn.SetActive( false );
			// shareBtn is activated before its label is looked up, because GetComponentInChildren
			// with no argument skips inactive objects.
			shareBtn.SetActive( true );

            if (FacebookCombo.isSessionValid())
            {
                shareBtn.GetComponentInChildren<UILabel>().text = "Share my score";
            }
            else
            {
                shareBtn.GetComponentInChildren<UILabel>().text = "Login & Share my score";
            }
		}
		else if( behavior == BEHAVIOR.dialog ) {
			shareBtn.SetActive( true );
            if (loginBtn != null)
            {
                loginBtn.SetActive(false);
            }

            if (logoutBtn != null)
            {
                logoutBtn.SetActive(false);
            }
		}

		// Runs after the behavior branches, so in sing-along mode it hides shareBtn even when post
		// or dialog mode has just shown it.
		if( shareBtn != null && downloadBtn != null )
		{
			if( BD_VideoManager.instance.playMode == BD_VideoManager.PLAY_MODE.sing_along )
			{
				shareBtn.gameObject.SetActive(false);
				downloadBtn.gameObject.SetActive(true);
			}else{
				shareBtn.gameObject.SetActive(true);
				downloadBtn.gameObject.SetActive(false);
			}
		}
	}

    // Callback from some action that needs Facebook auth.
    void completionHandler_share( string error, object result ) {
		StartCoroutine( coCompletionHandler_share( error, result ) );
	}

	IEnumerator coCompletionHandler_share( string error, object result ) {
		if( error != null ) {
			UIMCSMessageBox box = GameUtil.createMessageBox( "Woops~!", "Couldn't post score to Facebook!\n(" + error + ")", "OK", null );
			yield return StartCoroutine( box.show() );
			box.close();
		}
		else {
			Prime31.Utils.logObject( result );	// Dumps the facebook result to the console
			UIMCSMessageBox box = GameUtil.createMessageBox( "YAY~!", "Your score is shared to Facebook!", "OK", null );
			yield return StartCoroutine( box.show() );
			box.close();
		}
		capturing = false;
	}

    IEnumerator onClickShare() {
		if( share == SHARE.link ) {

			// Unregistered users get a one-button prompt; only Button1 starts registration, which
			// runs on its own without being awaited here.
			if( DrariTix.WebviewManager.instance.isRegisterd == false ) {
	
				UIMCSMessageBox box = GameUtil.createMessageBox( string.Empty , TextManager.GetText("savemsg"), TextManager.GetText("Registration"), null); 
				yield return StartCoroutine( box.show() );
				UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT b = box.dialogResult;
				box.close();
				if( b == UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT.Button1 ) {
	
					StartCoroutine( onRegristion() );
				}
			}
			else {
				// Registered users go on to the save confirmation.
				StartCoroutine( onClickSavePreviewToPhotoRoll(1) );
			}
		}
		else if( share == SHARE.screenshot ) {
			yield return StartCoroutine( coShareScreenshot() );
		}
    }

    /// <summary>
    /// The name and path are read before the confirmation box, so the timestamp reflects when the
    /// flow started rather than when the user confirmed. The video is saved only if Button1 is
    /// chosen.
    /// </summary>
    IEnumerator onClickSavePreviewToPhotoRoll(int mode) {
        string recording_name = string.Format( "{0}_{1}", "REC", System.DateTime.Now.ToString("yyyyMMddHHmmss") );
		string path = BD_VideoPlayerSceneController.instance.getVideoRecordingFullPath();
				
		UIMCSMessageBox box = GameUtil.createMessageBox( TextManager.GetText("VIDEO_SAVE"), TextManager.GetText("VIDEO_SAVE_CONFIRM"), TextManager.GetText("DIALOG_OK"), null );
		yield return StartCoroutine( box.show() );
		UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT b = box.dialogResult;
		box.close();
		if( b == UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT.Button1 ) {

			print( "path:" + path );

			DorroRix.MonoSingletonBase<BRANELORCameraUtil>.instance.saveVideoToPhotoroll(path, recording_name);

			yield return null;
		}
    }

	IEnumerator onRegristion() {
		
		// If the stored expiry has not passed, the profile or sign-up page opens. Otherwise the
		// stored language-specific expiry message is shown in a box with no close button.
		if( compareDate() ) {
			
			DrariTix.WebviewManager.instance.openMyProfileOrSignup();
		}
		else{
			UIMCSMessageBox box = ((GameObject)GameObject.Instantiate( (GameObject)Resources.Load( "UI/panel no close button message box" ) )).GetComponent<UIMCSMessageBox>();
			// The message is read from PlayerPrefs under "registerExpireMessage_" plus
			// TextManager.Lang.
			box.setText( null, PlayerPrefs.GetString("registerExpireMessage_" + TextManager.Lang), TextManager.GetText("DIALOG_OK"), null );
			yield return StartCoroutine( box.show() );
			box.close();
		}
	}

	private bool compareDate() {
		
		// The quoted parts are literal, so the stored value must look like yyyy##MM##dd HH*mm*ss,
		// with "##" between the date parts, a space, and "*" between the time parts.
		string parseformat = "yyyy'##'MM'##'dd' 'HH'*'mm'*'ss";
		
		string expireDate = PlayerPrefs.GetString("registerExpireDate");
		
		System.DateTime dt_today = System.DateTime.Now;
		// ParseExact throws FormatException on any other text, including the empty string that
		// GetString returns when the key is absent, and nothing here catches it.
		System.DateTime dt_expire_date = System.DateTime.ParseExact(expireDate, parseformat, null);
		
		//key is expire before
		if( dt_expire_date.CompareTo( dt_today ) == -1 ) {
			
			return false;
		}		
		return true;
	}

	public void coShareFromSongFinishResult() {
		// In sing-along mode the click goes through the registration and photo-roll flow rather
		// than uploading; story mode shares the fixed link, and other modes do nothing.
		if( BD_VideoManager.instance.playMode == BD_VideoManager.PLAY_MODE.sing_along ) {
			StartCoroutine( onClickShare() );
		}
		else if( BD_VideoManager.instance.playMode == BD_VideoManager.PLAY_MODE.story ) {
			StartCoroutine( coShareLink() );
		}
	}

	public void coShareFromWechatSongFinishResult() {
        StartCoroutine(coShareLink());
	}

	IEnumerator coShareRecording() {
		
		if( DrariTix.WebviewManager.instance.isRegisterd == true ) {
			// The upload is awaited so that isRecordingShared and the share URL reflect this
			// upload. If sharing succeeds, the first active UIButton under the panel is disabled
			// before the link is shared.
			yield return StartCoroutine( DrariTix.WebviewManager.instance.coUploadRecording(BD_VideoManager.instance.currentSongIndex) );
			if( DrariTix.WebviewManager.instance.isRecordingShared ) {
				string shareURL = DrariTix.WebviewManager.instance.getWebSongShareUrl();
				UIButton btn = gameObject.GetComponentInChildren<UIButton>();
				btn.isEnabled = false;
				yield return StartCoroutine( coShareRecordingURL( shareURL ) );
			}
		}
		else {
			UIMCSMessageBox box = KKHomeTools.createMsgBox(
				TextManager.GetText("SIGN_UP_TITLE_CAREOK"),
				TextManager.GetText("SIGN_UP_BODY_CAREOK"),
				TextManager.GetText("YES"),
				TextManager.GetText("NO") );
			yield return StartCoroutine( box.show() );
			UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT b = box.dialogResult;
			box.close();
			if( b == UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT.Button1 ) {
				DrariTix.WebviewManager.instance.openMyProfileOrSignup();
			}
		}
	}

	IEnumerator coShareRecordingURL(string url) {

	    print( "coShareRecordingURL: share recording url on wechat here..." );
		print( "url: " + url );
        yield return StartCoroutine(coShareLink(url, BD_ShareMessageManager.getShareTitle(), string.Empty));
        yield return null;
	}


    IEnumerator coShareLink() {
		
		// The fixed link is used for story mode and for the WeChat finish-result entry point.
		string linkUrl = "http://m.games-portal.example/m/zh_cn/play_app_detail_careok.html";

        yield return StartCoroutine(coShareLink(linkUrl, BD_ShareMessageManager.getShareTitle(), string.Empty));
	}

	IEnumerator coShareLink( string linkUrl, string shareTitle, string shareMsg ) {
		
		print("start wechat share");

		// The share is only started here; the outcome arrives later through
		// OnWechatShareSucceeded, which calls HandleOnWechatShareSucceeded.
		BRANELORWechatManager.instance.shareLink (linkUrl, shareTitle, shareMsg);
        yield return null;
	
	}

	IEnumerator coShareScreenshot() {
		// Panels are hidden and frames are skipped so that the hidden state is rendered before the
		// screenshot share is started; the panels are restored a few frames later.
		if( GetComponent<BDMCS_ScreenshotInactivePanels>() != null ) {
			GetComponent<BDMCS_ScreenshotInactivePanels>().setActive( false );
			yield return null;
		}
		yield return null;
		print( "start wechat share" );
		BRANELORWechatManager.instance.shareScreenShot( "title", "body" );
		yield return null;

		yield return null;
		if( GetComponent<BDMCS_ScreenshotInactivePanels>() != null ) {
			GetComponent<BDMCS_ScreenshotInactivePanels>().setActive( true );
			yield return null;
		}
		yield return null;
	}


    private void completionHandler_share_title(string error, object result) {
        StartCoroutine(coCompletionHandler_share_title(error, result));
    }

    /// <summary>
    /// On success, after the thank-you box, the registration form opens with category "S", social
    /// "Facebook" and score 0. capturing is cleared in both branches.
    /// </summary>
    IEnumerator coCompletionHandler_share_title(string error, object result) {
        if (error != null) {
            UIMCSMessageBox box = GameUtil.createMessageBox("Woops~!", "Couldn't post score to Facebook!\n(" + error + ")", "OK", null);
            yield return StartCoroutine(box.show());
            box.close();
        }
        else {
            Prime31.Utils.logObject(result);	// Dumps the facebook result to the console
            UIMCSMessageBox box = GameUtil.createMessageBox("YAY~!", "Thank you for sharing on Facebook! Fill out the form and win a prize", "OK", null);
            yield return StartCoroutine(box.show());
            box.close();
            // onClickSubmitScore category, social, score
            yield return StartCoroutine( onClickSubmitScore("S", "Facebook", 0) );
        }
        capturing = false;
    }

    /// <summary>
    /// Builds query p, then session = Md5Sum(p + fixed suffix), then the URL = base + p +
    /// "&amp;session=" + session. For example, category "S", social "Wechat" and score 0 give
    /// "...&amp;category=S&amp;social=Wechat&amp;device=android&amp;lang=&lt;locale&gt;&amp;score=0&amp;gen=&lt;unix
    /// time&gt;". gen changes on each call, so the session value does too.
    /// </summary>
    IEnumerator onClickSubmitScore(string category, string social, int score) {
		NoticePanelController box = ( (GameObject)Instantiate( Resources.Load( "UI/panel webview notice" ) ) ).GetComponent<NoticePanelController>();
		box.setContent(null);
		string os = string.Empty;
		string locale = BRANELORSysUtil.getLocale();
		os = "android";
		string p = "id=AllabexWhackAttack" + "&category=" + category + "&social=" + social + "&device=" + os + "&lang=" + locale + "&score=" + score + "&gen=" + GameUtil.UnixTimeNow().ToString();
		string session = BRANELORSysUtil.Md5Sum( p + "SESSION_SALT_PLACEHOLDER" );
		string url = "http://www.partner-site.example/WhackAttack/registration.aspx?" + p + "&session=" + session;
		print(p);
		print(url);
				
		box.setWebViewPageURL (url);
		box.setText( string.Empty, string.Empty, string.Empty, TextManager.GetText("CLOSE") );
		// With a close URL set, the web view closes when it reaches that page; otherwise the CLOSE
		// button ends it.
		if( !closeWebViewUrl.Equals(string.Empty) ) {
			yield return StartCoroutine( box.showAndCloseAtUrl(closeWebViewUrl) );
		}
		else {
			yield return StartCoroutine( box.show() );
		}
		box.close();
	}

	// WeChat Callbacks
	void HandleOnWechatShareSucceeded( )
	{
		// Started as a coroutine because the event callback cannot yield for the message boxes.
		StartCoroutine( coHandleOnWechatShareSucceeded() );
	}

	IEnumerator coHandleOnWechatShareSucceeded(  ) 
	{
		if( shareType == ShareRewardType.none )
		{
			yield return StartCoroutine( coOnCompleteSharing ("N", "N", 0 ) );
		}
		else if( shareType == ShareRewardType.title )
		{
			yield return StartCoroutine( coOnCompleteSharing ("S", "Wechat", 0 ) );
		}
		else if( shareType == ShareRewardType.score )
		{
			yield return StartCoroutine( coOnCompleteSharing ("G", string.Empty, BDGameController.instance.score ) );
		}

        // Runs after the reward coroutine has finished, and also for a shareType outside the three
        // handled values.
        BD_PlayerData.instance.BRANELORWechatManager_OnWechatShareSucceeded();

	}

	IEnumerator coOnCompleteSharing(string category, string social, int score ) {
		print("Wechat Button Called");
		// "N" shows a localized thank-you and stops. Any other category shows the prize box, waits
		// a frame, then opens the registration form.
		if( category.Equals("N") ) {
			UIMCSMessageBox box = GameUtil.createMessageBox( TextManager.GetText("THANKYOU_SHARING_WECHAT_TITLE"), TextManager.GetText("THANKYOU_SHARING_WECHAT_BODY"), TextManager.GetText("OKAY"), null );
			yield return StartCoroutine( box.show() );
			box.close();
			yield break;
		}
		else {
			UIMCSMessageBox box = GameUtil.createMessageBox( "YAY~!", "Thank you for sharing on Wechat! Fill out the form and win a prize", "OK", null );
			yield return StartCoroutine( box.show() );
			box.close();
			yield return null;

			yield return StartCoroutine( onClickSubmitScore( category, social, score ) );
		}
	}

	void OnCancelled() {
		// Only logs; no state changes on cancellation.
		Debug.Log( "User cancelled!" );
	}
}
