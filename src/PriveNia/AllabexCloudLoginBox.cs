/*
 * Drives the login widget, switching between the logged-in and logged-out panels from the user's
 * authentication state. It starts auto-login when asked and sends login, logout and signup clicks
 * to the UI manager's dialogs. A successful login event refreshes the widget and cancels the
 * message box component on the same object. The file also defines a request holder that starts a
 * WWW call on construction and carries its status, error details, retry count and success and
 * failure callbacks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DorroRix;


namespace PriveNia {
	public class AllabexCloudLoginBox : MonoSingletonBase<AllabexCloudLoginBox> {
		public UIPanel pnlNotLogin;
		public UIPanel pnlLoggedIn;
		public UILabel lblName;
		
		public bool loginAutomatically;
		
		void OnEnable(){
			AllabexCloudEvent.OnLogin += AllabexCloudEvent_OnLogin;
			AllabexCloudEvent.OnLoginFailed += HandleOnLoginFailed;
		}

		void HandleOnLoginFailed ()
		{
			updateContents ();
		}
		
		void OnDisable(){
			AllabexCloudEvent.OnLogin -= AllabexCloudEvent_OnLogin;
			AllabexCloudEvent.OnLoginFailed -= HandleOnLoginFailed;
		}
		
		void updateContents() {
			bool isLogin = AllabexCloudUser.instance.isAuthenticated();

			MonoBehaviour.print("isLogin:" + isLogin);
			
			// Each panel and the name label are optional, and any reference that is not set is
			// skipped.
			if(pnlNotLogin) pnlNotLogin.gameObject.SetActive(!isLogin);
			if(pnlLoggedIn) pnlLoggedIn.gameObject.SetActive(isLogin);
			
			if(lblName != null) {
				lblName.text = AllabexCloudUser.Me.name;
			}
		}
		
		void AllabexCloudEvent_OnLogin() {
			updateContents();
			GetComponent<UIMCSMessageBox>().cancelDialog();
		}
		
		void Start () {
			updateContents();
			
			if(loginAutomatically) {
				StartCoroutine(AllabexCloudUIManager.instance.handleAutoLoginInTitle());
			}
		}
		
		public IEnumerator OnClickLogin() {
			// Auto-login is tried only when the flag is set and both the saved ID and the saved
			// password are non-empty. Otherwise the sign-in dialog opens.
			if(AllabexCloudSavedLoginInfo.shouldAudoLogin()
				&& MonoSingletonBase<AllabexCloudSavedLoginInfo>.instance.savedID.val != string.Empty
			    && MonoSingletonBase<AllabexCloudSavedLoginInfo>.instance.savedPasswd.val != string.Empty){
				
				AllabexCloud.instance.doAutoLogin(delegate (Hashtable r){
					updateContents();
				},delegate(string err_id,string err_desc){
					// A failed auto-login turns the flag off, so the next click goes straight to
					// the sign-in dialog.
					AllabexCloudSavedLoginInfo.resetAutoLogin();
					StartCoroutine(AllabexCloudUIManager.instance.showSigninBox());
					AllabexCloudUtil.alert(TextManager.GetText("SORRY_TITLE"),AllabexCloud.getLocalizedErrorString(err_id,err_desc));
				});
			}
			else {
				StartCoroutine(AllabexCloudUIManager.instance.showSigninBox());
			}
			
			yield return null;
		}
		
		IEnumerator onClickAllabexCloudLogout () {
			MonoBehaviour.print("onClickAllabexCloudLogout");
			UIMCSMessageBox box = BRANELORSysUtil.createUI<UIMCSMessageBox>("Panel Allabex Cloud confirm logout");
			yield return StartCoroutine(box.show());
			
			UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT result = box.dialogResult;
			box.close();
			
			// Only a YES answer logs out. The saved password and flag are cleared and the user
			// name is set to null, the game is flagged for reset, and updateContents then shows
			// the not-logged-in panel.
			if(result == UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT.YES) {
				AllabexCloudSavedLoginInfo.clear();
				GameProgressManager.GetInstance().NeedResetGame = true;
				updateContents();
			}
		}
		
		public IEnumerator OnClickSignup() {
			yield return StartCoroutine(AllabexCloudUIManager.instance.showSingupBox());
		}
	}
	public class AllabexCloudRequest : UnityEngine.Object
	{
		public enum WWW_STATUS {
			requesting,
			ok,
			error
		}
		public WWW www;
		public WWW_STATUS wwwStatus;
		/// <summary>
		/// The count starts at 0 in both constructors and only grows through setRetryCntIncrease.
		/// </summary>
		int retryCnt;
		
		public string err_id;
		public string err_description;
		public bool reportCriticalByEmail;
		
		public System.Action<Hashtable> onSuccess;
		public System.Action<string, string> onFail;
		
		
		public AllabexCloudRequest(string url) {
			retryCnt = 0;
			reportCriticalByEmail = false;
			www = new WWW(url);
		}
		public AllabexCloudRequest(string url,WWWForm form) {
			retryCnt = 0;
			www = new WWW(url,form);
		}
		public int RetryCnt {
			get { return retryCnt; }
		}
		
		public void setRetryCntIncrease() {
			retryCnt++;
		}
	}
}
