using UnityEngine;
using System.Collections;

public class BRANELORHomeController : BDBaseWin {
	
	//just panel
	public UIPanel pnlContents;

	public UIPanel pnlLoading;
	public UIPanel pnlLoadingWaitPurchasing;

	KakaoManager kakaoMgr;
	public EULAPanelController eulabox;
	
	private KakaoLBManager kakaoLBManager;

	//other class use	
	public static BRANELORHomeController instance;
	
	public bool internetOK;


	void Awake(){
		GameProgressManager.GetInstance();
		
		instance = this;
		Screen.sleepTimeout = (int)SleepTimeout.NeverSleep;
	}
	void OnEnable(){
		base.OnEnable();
		KakaoManager.OnLogin += onLogin;
		KakaoManager.OnLoginFailed += onLoginFailed;
		KakaoManager.OnLoadLocalUser += loadRemoteLevel;
		KakaoManager.OnLoadLocalUserFailed += onLoadLocalUserFailed;
		KakaoManager.OnLoadAppFrends += onLoadAppFriends;
		KakaoManager.OnLoadFriends += onLoadFriends;
		KakaoManager.OnLogout += onLogout;
		KakaoManager.OnLogoutFailed += onLogoutFailed;
		KakaoManager.OnUnregister += onUnregister;
		KakaoManager.OnUnregisterFailed += onUnregisterFailed;
	}
	
	void OnDisable(){
		base.OnDisable();
		KakaoManager.OnLogin -= onLogin;
		KakaoManager.OnLoginFailed -= onLoginFailed;
		KakaoManager.OnLoadLocalUser -= loadRemoteLevel;
		KakaoManager.OnLoadLocalUserFailed -= onLoadLocalUserFailed;
		RemoteLevelLoadManager.OnLoadRemoteLevel -= onLoadLocalUser;
		KakaoManager.OnLoadAppFrends -= onLoadAppFriends;
		KakaoManager.OnLoadFriends -= onLoadFriends;
		KakaoManager.OnLogout -= onLogout;
		KakaoManager.OnLogoutFailed -= onLogoutFailed;
		KakaoManager.OnUnregister -= onUnregister;
		KakaoManager.OnUnregisterFailed -= onUnregisterFailed;
	}

	// The game server's login and level come between the platform user and the friends; only this
	// load goes on to the friends, not a later reload for a newer data version.
	void loadRemoteLevel(){
		RemoteLevelLoadManager.OnLoadRemoteLevel += onLoadLocalUser;
		RemoteLevelLoadManager.instance.loadLevel();
	}

	protected override void HandleOnBackButtonPressed(){
		StartCoroutine(doConfirmExitDefault());
	}
	public override void Start () {
		base.Start();
		kakaoMgr = KakaoManager.instance;
		kakaoLBManager = KakaoLBManager.instance;
		if(OS_GuestUserManager.instance.isGuestLogin || kakaoMgr.isAuthenticated())
			StartCoroutine(checkInternetAndStart());
		else
			kakaoMgr.login();

		
	}

	void onInternetCheck( bool isOk ){
	}
	
	private IEnumerator checkInternetAndStart(){
		if(OS_GuestUserManager.instance.isGuestLogin || kakaoMgr.isAuthenticated() || BRANELORSysUtil.isEditor()){	//authenticated
			checkEulaAndProceed();
		}else{	//should login
			LoadSceneManager.LoadLevel("splash");
		}


		if( ! AudioController.IsPlaying("bgm_game_result") && !AudioController.IsPlaying("bgm_home") ){
			AudioController.PlayMusic("bgm_home"); 
		}



		yield return null;
	}	

	// hide contents panel
	private void showLogin(){
		this.pnlContents.gameObject.SetActive ( false );
	}
	
	private void beginLoadContents(){
		
		KKHomeTools.setLoading(true);

		if(!OS_GuestUserManager.instance.isGuestLogin){
			kakaoMgr.localUser();
		}else{
			KKHomeTools.setLoading(false);
			initContentsPanel();
		}

		if(BRANELORSysUtil.isEditor() && !OS_GuestUserManager.instance.isGuestLogin){
			kakaoMgr.editorTestData();
			onLoadAppFriends();
		}
	}
	
	
	private void checkEulaAndProceed(){
	
		bool isEulaChecked = true;
		
		if(isEulaChecked){
			if(OS_GuestUserManager.instance.isGuestLogin || kakaoMgr.isAuthenticated() || BRANELORSysUtil.isEditor()){	//authenticated
				onLogin();
			}else{	//should login
				LoadSceneManager.LoadLevel("splash");
			}
		}
		
	}
	
	private void KakaoMessage(){
		
		
	}

	public void kakaoLogout(){
		KKHomeTools.setLoading(true);
		
		EULAstatManager.setEulaAgreed(false);
		
		kakaoMgr.logout();
		KakaoLBManager.instance.onLogout();
	}
	
	public void KakaoUnregister(){
		kakaoMgr.unregister();
		if(KakaoLBManager.instance){
			KakaoLBManager.instance.onUnregister();
		}
		
	}

	private void KakaoClearRegistration(){
		kakaoMgr.clearRegistration();
	}
	
	private void onLoadLocalUser() {
		BRANELORSysUtil.p("BRANELORHome: onLoadLocalUser");
		RemoteLevelLoadManager.OnLoadRemoteLevel -= onLoadLocalUser;

		kakaoMgr.getFriends();
		
	}
	private void onLoadLocalUserFailed() {
		KKHomeTools.setLoading(false);
		initContentsPanel();
	}
	private void onLoadAppFriends() {
		BRANELORSysUtil.p("BRANELORHome: onLoadAppFriends");

		KKHomeTools.setLoading(false);
		initContentsPanel();
	}
	private void onLoadFriends() {
		BRANELORSysUtil.p("BRANELORHome: onLoadFriends");
	}
	private void onLogin() {
		KKHomeTools.setLoading(false);
		if (!this.pnlContents.gameObject.activeInHierarchy) {//only when it's inactive
			this.pnlContents.gameObject.SetActive(true);
		}

		//now activate contents
		pnlContents.gameObject.BroadcastMessage("shown", true, SendMessageOptions.DontRequireReceiver);
		beginLoadContents();
	}
	
	private void onLoginFailed() {
		
	}

	private void onLogout() {
		print ("onLogOUt");
		KKHomeTools.setLoading(false);

		GameProgressManager.GetInstance().NeedResetGame = true;
		LoadSceneManager.LoadLevel("splash");
		
	}

	private void onLogoutFailed() {
		KakaoLBManager.instance.alert(TextManager.GetText("KAKAO_ERROR_TITLE"), TextManager.GetText("KAKAO_LOGOUT_FAILED"));
	}
	

	private void onUnregister() {
		//reset EULA - unregister
		EULAstatManager.setEulaAgreed(false);
		
		GameProgressManager.GetInstance().NeedResetGame = true;
		


		LoadSceneManager.LoadLevel("splash");
	}
	
	private void onUnregisterFailed() {
		KakaoLBManager.instance.alert(TextManager.GetText("KAKAO_ERROR_TITLE"), TextManager.GetText("KAKAO_UNREGISTER_FAILED"));
	}

	
	private void initContentsPanel() {
		BRANELORSysUtil.p ("displayRanking");

		kakaoLBManager.initContentsPanels();
	}

	public IEnumerator onCommunity(){
		
		string community_url = BRANELORServerUtil.instance.get_community_web_url();

		print(community_url);
		Application.OpenURL(community_url);

		yield return null;
	}


	
	public IEnumerator onCS(){
		string app_url = BRANELORServerUtil.instance.get_cs_web_url();
		print(app_url);
		CyronexPlatformViewPanelController box = (Instantiate(Resources.Load("UI/panel webview")) as GameObject).GetComponent <CyronexPlatformViewPanelController>();
		yield return StartCoroutine( box.show( app_url, string.Empty ) );
		box.close();
	}


	public IEnumerator onClickContactCSByEmail(){
		
		UIMCSMessageBox box = KKHomeTools.createMsgBox(TextManager.GetText("CONFIRM_CONTACT_CS_TITLE"), TextManager.GetText("CONFIRM_CONTACT_CS_BODY"), TextManager.GetText("YES"), TextManager.GetText("NO"));
		yield return StartCoroutine( box.show() );
		UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT ret = box.dialogResult;
		box.close();
		
		if( ret == UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT.YES ){
			
			#if UNITY_ANDROID
				if(OS_GuestUserManager.instance.isGuestLogin){
					
					EtceteraAndroid.showEmailComposer(AppConfig.ContactCSEmail, 
					                                  TextManager.GetText("CONTACT_CS_MAIL_TITLE").Replace("##USER_ID##", OS_GuestUserManager.instance.uid),
					                                  TextManager.GetText("CONTACT_CS_MAIL_BODY").Replace("##USER_ID##", OS_GuestUserManager.instance.uid).Replace("\n", "<BR>"),
					                                  true);
				}else{
					
					EtceteraAndroid.showEmailComposer(AppConfig.ContactCSEmail, 
					                                  TextManager.GetText("CONTACT_CS_MAIL_TITLE").Replace("##USER_ID##", KakaoManager.instance.localuser["user_id"].ToString()),
					                                  TextManager.GetText("CONTACT_CS_MAIL_BODY").Replace("##USER_ID##", KakaoManager.instance.localuser["user_id"].ToString()).Replace("\n", "<BR>"),
					                                  true);
				}
			#endif
		}
		
	}

	public IEnumerator onEventBBS(){

		string openUrl = BRANELORServerUtil.instance.get_event_bbs_web_url();

		CyronexPlatformViewPanelController box = (Instantiate(Resources.Load("UI/panel webview")) as GameObject).GetComponent <CyronexPlatformViewPanelController>();
		yield return StartCoroutine( box.show( openUrl, string.Empty ) );
		box.close();
	}


}
