/*
 * Opens each cloud dialog by creating a named UI panel, waiting for its show coroutine to finish
 * and then closing it, and also runs the two auto-login flows. The title flow tries auto-login
 * only with the flag set and non-empty saved credentials, and just shows an alert on failure. The
 * login-box flow checks only the flag, and falls back to the login dialog when auto-login is off
 * or fails.
 */
using UnityEngine;
using System.Collections;
using DorroRix;

namespace PriveNia {
	public class AllabexCloudUIManager : DorroRix.MonoSingletonBase<AllabexCloudUIManager> {	
		public IEnumerator handleAutoLoginInTitle (){
			if(AllabexCloudSavedLoginInfo.shouldAudoLogin()
				&& MonoSingletonBase<AllabexCloudSavedLoginInfo>.instance.savedID.val != string.Empty
			    && MonoSingletonBase<AllabexCloudSavedLoginInfo>.instance.savedPasswd.val != string.Empty){
				
				AllabexCloud.instance.doAutoLogin(delegate(Hashtable r){
				},delegate(string err_id,string err_desc){
					AllabexCloudUtil.alert(TextManager.GetText("SORRY_TITLE"),AllabexCloud.getLocalizedErrorString(err_id,err_desc));
				});
			}
			yield return null;
		}
		
		public IEnumerator handleLoginBox () {
			bool isAutoLogin = AllabexCloudSavedLoginInfo.shouldAudoLogin();
			if(!isAutoLogin) {
				StartCoroutine(showLoginBox());
			}
			else {
				AllabexCloud.instance.doAutoLogin(delegate(Hashtable r){
				},delegate(string err_id,string err_desc){
					StartCoroutine(showLoginBox());
					AllabexCloudUtil.alert(TextManager.GetText("SORRY_TITLE"),AllabexCloud.getLocalizedErrorString(err_id,err_desc));
				});
			}
			yield return null;
		}
		
		public IEnumerator showLoginBox() {
			UIMCSMessageBox loginBox = BRANELORSysUtil.createUI<UIMCSMessageBox>("Panel Allabex Cloud Login");
			// close runs only after the show coroutine ends, so the panel is closed once the
			// dialog finishes.
			yield return StartCoroutine(loginBox.show());
			
			loginBox.close();
		}
		
		public IEnumerator showSigninBox() {
			UIMCSMessageBox loginBox = BRANELORSysUtil.createUI<UIMCSMessageBox>("Panel Allabex Cloud SignIn");
			yield return StartCoroutine(loginBox.show());
			
			loginBox.close();
		}
		
		public IEnumerator showFindPasswordBox () {
			UIMCSMessageBox box = BRANELORSysUtil.createUI<UIMCSMessageBox>("Panel Allabex Cloud FindPassword");
			yield return StartCoroutine(box.show());
			
			box.close();
		}
		
		public IEnumerator showSingupBox () {
			UIMCSMessageBox box = BRANELORSysUtil.createUI<UIMCSMessageBox>("Panel Allabex Cloud Signup form");
			yield return StartCoroutine(box.show());
			box.close();
		}
		
		public IEnumerator showLeaderboardByIndex(int index) {
			UIMCSMessageBox box = BRANELORSysUtil.createUI<UIMCSMessageBox>("Panel Allabex Cloud Leaderboard Window");
			// The leaderboard panel is given the attr and the localized name for this index before
			// the dialog is shown. An index outside leaderboardLists throws here.
			box.GetComponentInChildren<AllabexCloudLeaderBoardPanel>().attr
				= AllabexCloudLeaderboardManager.getAttr(index);
			box.GetComponentInChildren<AllabexCloudLeaderBoardPanel>().lblTitle.text
				= AllabexCloudLeaderboardManager.getLeaderboardName(index);
			
			yield return StartCoroutine(box.show());
			
			box.close();
		}
	}
}
