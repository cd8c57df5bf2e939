using UnityEngine;
using System.Collections;

public class BRANELORRoomSceneController : UIMCSBaseWin {
	
	//just panel
	public UIPanel pnlContents;
	public UIPanel pnlLoading;
	public UIPanel pnlLoadingWaitPurchasing;

	KakaoManager kakaoMgr;
	public EULAPanelController eulabox;
	
	private KakaoLBManager kakaoLBManager;
	
	//other class use	
	public static BRANELORRoomSceneController instance;
	
	public bool internetOK;

	public BD_StarCoinShooter shooter;

	public GameObject[] hideWhenPicturesTaken;

	public BD_StageCharacter stageCharacter;

	public BRANELORWebcam webcamRoot;


	public enum AUTO_FEED_STATE
	{
		none,
		normal,
		fast,
	}
	private float pressTimer = 0.0f;        //button pressing timer
	private bool isPressed = false;
	public bool isPressing = false;
	public AUTO_FEED_STATE auto_feed_state = AUTO_FEED_STATE.none;
	private int pressFeedSpeed = 1;

	
	void Awake(){
		GameProgressManager.GetInstance();
		
		instance = this;
		Screen.sleepTimeout = (int)SleepTimeout.NeverSleep;

		stageCharacter = FindObjectOfType<BD_StageCharacter>();
	}
	void OnEnable(){
		BD_PlayerData.OnLevelUp += BD_PlayerData_OnLevelUp;
		base.OnEnable();
	}
	
	void OnDisable(){
		BD_PlayerData.OnLevelUp -= BD_PlayerData_OnLevelUp;
		base.OnDisable();
	}

	private void onClickBackBtn(){
		if(BD_GameModeManager.instance.game_mode == BD_GameModeManager.GAME_MODE.room){
			print ("onClickBackBtn : home");
			LoadSceneManager.LoadLevel("home");
		}else if(BD_GameModeManager.instance.game_mode == BD_GameModeManager.GAME_MODE.stage_progress){
			print ("onClickBackBtn : level_stage_progress");
			LoadSceneManager.LoadLevel("level_stage_progress");
		}
	}

	private IEnumerator onCamSceneExit(){
		if(BRANELORWebcam.instance != null){
			BRANELORWebcam.instance.setDestroy();
		}
		yield return null;

		LoadSceneManager.LoadLevel("level_room");
	}

	private void togglePicturesControl(bool show){
		foreach( GameObject go in hideWhenPicturesTaken){
			go.gameObject.SetActive(show);
		}
	}
	private IEnumerator onClickShutter(){
		MonoBehaviour.print ("onclickShutter");

		togglePicturesControl(false);
		yield return null;
		yield return StartCoroutine( BRANELORSysUtil.saveScreenshotToDoccuments() );
		yield return null;
		string path = System.IO.Path.Combine(Application.persistentDataPath, "app_screenshot.png");
		MonoBehaviour.print ("picture:" + path);
		togglePicturesControl(true);
		yield return null;
		webcamRoot.setPlay(false);

		UIMCSMessageBox win = BRANELORSysUtil.createUI<UIMCSMessageBox>("panel edit picture");
		yield return StartCoroutine( win.show() );
		win.close();

		webcamRoot.setPlay(true);
	}

	void BD_PlayerData_OnLevelUp ()
	{
		setupBGM();
	}

	private void setupBGM(){
		AudioController.StopMusic(0.5f);
		if(sceneBGM != null && !sceneBGM.Equals(string.Empty)){
			string lastBgmKey = string.Format("bgm_stage_{0:00}", int.Parse( BD_PlayerData.instance.getActiveLevel().ToString()) );

			if(AudioController.GetCurrentMusic() == null || !AudioController.GetCurrentMusic().audioID.Equals(lastBgmKey)){
				MonoBehaviour.print("**************************************");
				MonoBehaviour.print("AudioController.GetCurrentMusic():" + AudioController.GetCurrentMusic());
				if(AudioController.GetCurrentMusic() != null){
					MonoBehaviour.print(AudioController.GetCurrentMusic().audioID);
				}
				MonoBehaviour.print(lastBgmKey);
				MonoBehaviour.print("playing :" + lastBgmKey);
				AudioController.PlayMusic(lastBgmKey);
			}
		}else{
			MonoBehaviour.print("StopMusic");
			AudioController.StopMusic();
		}
	}
	
	protected override void HandleOnBackButtonPressed(){
		StartCoroutine(doConfirmExitDefault());
	}
	public override void Start () {
		base.Start();
		
		
		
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


	public void onClickStarCoin(){
		print ("onClickStarCoin ");

		if(!isPressing){


			if( BD_PlayerData.instance.hasBugdet() ){
				if( ! shooter.isFeeding() ){
					shooter.doShoot(10);
				}
			}else{
				shooter.doEmpty();
			}
		}else{
			print ("isPressing - skip click");
		}
	}

	public void onPressCharacter(){
		isPressed = true;
		pressTimer = 0;
		print ("onPressCharacter");
	}

	public void onReleaseCharacter(){
		isPressed = false;
		isPressing = false;
		pressFeedSpeed = 1;

		shooter.stopFeedStar();
		auto_feed_state = AUTO_FEED_STATE.none;
		stageCharacter.setEffectAutoFeed(false);

		print ("onReleaseCharacter");
	}
	
	void Update(){
		if( isPressed ){
			pressTimer += Time.deltaTime;

			if(pressTimer > 1f && ! isPressing && auto_feed_state == AUTO_FEED_STATE.none){
				stageCharacter.setEffectAutoFeed(true);
				isPressing = true;
				pressFeedSpeed = 1;
				shooter.stopFeedStar();
				shooter.beginFeedStar(pressFeedSpeed);
				auto_feed_state = AUTO_FEED_STATE.normal;
			}else if (pressTimer > 4f && auto_feed_state == AUTO_FEED_STATE.normal){
				auto_feed_state = AUTO_FEED_STATE.fast;
				isPressing = true;
				pressFeedSpeed = 2;
				shooter.stopFeedStar();
				shooter.beginFeedStar(pressFeedSpeed);
			}
		}
	}
}
