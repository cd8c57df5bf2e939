/*
 * Backs the sign-in form: the login button is enabled only while both fields are filled, and the
 * ID field is prefilled from the saved ID. A login click stores the credentials according to the
 * auto-login toggle before requesting login.
 */
using System.Collections;
using UnityEngine;
using DorroRix;


namespace PriveNia {
	public class AllabexCloudSignIn : MonoBehaviour {
		public UIInput name;
		public UIInput passwd;
		public UIToggle autoLogin;
		
		public UIButton btnLogin;

		void Update () {
			btnLogin.isEnabled = (name.value != string.Empty && passwd.value != string.Empty);
		}

		IEnumerator Start () {
			yield return null;
			if(AllabexCloudSavedLoginInfo.instance.savedID.val != string.Empty) {
				name.value = AllabexCloudSavedLoginInfo.instance.savedID.val;
			}
		}
		
		public void onClickLogin () {
			AllabexCloudSavedLoginInfo.instance.savedID.val = name.value;
			// The ID is always saved, but the password is kept only with auto-login on. With it
			// off, the saved password is blanked and the flag is 0, so later auto-login checks
			// fail.
			if(autoLogin.value) {
				AllabexCloudSavedLoginInfo.instance.isAutoLogin.val = 1;
				AllabexCloudSavedLoginInfo.instance.savedPasswd.val = passwd.value;
			}
			else {
				AllabexCloudSavedLoginInfo.instance.isAutoLogin.val = 0;
				AllabexCloudSavedLoginInfo.instance.savedPasswd.val = string.Empty;
			}
			
			AllabexCloud.instance.doLogin(name.value,passwd.value,delegate (Hashtable r){
				// Only a successful login closes the form. On failure the form stays open and an
				// alert is shown.
				GetComponent<UIMCSMessageBox>().close();
			},delegate(string err_id,string err_desc){
				AllabexCloudUtil.alert(TextManager.GetText("SORRY_TITLE"),AllabexCloud.getLocalizedErrorString(err_id,err_desc));
			});
		}
		
		void onClickFindPassword() {
			StartCoroutine(AllabexCloudUIManager.instance.showFindPasswordBox());
		}
		
		public IEnumerator OnClickSignup() {
			yield return StartCoroutine(AllabexCloudUIManager.instance.showSingupBox());
		}
	}
}
