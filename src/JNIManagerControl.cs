/*
 * Keeps one persistent instance that stores the push registration id from the plugin and logs
 * invitation and gift callbacks. It starts the server helper's exit prompt when that helper
 * exists. It raises a static event when the expansion download screen closes.
 */
using UnityEngine;

public class JNIManagerControl : MonoBehaviour {
	public static JNIManagerControl instance;
	public static event System.Action OnExpensionDownloadCancelClose;

	public string GCM_reg_id;

	/* ================================================================ */
	#region unity functions
	void Awake() {
		// Each Awake overwrites the static instance, and DontDestroyOnLoad keeps this object alive
		// across scene loads.
		instance = this;
		GameObject.DontDestroyOnLoad(this);
	}
	#endregion unity functions

	/* ================================================================ */
	#region plugin => unity
	void onReceiveGCMRegId(string regId) {
		Debug.Log("onReceiveGCMRegId:" + regId);
		// Kept for later reads; each callback replaces the previous id.
		this.GCM_reg_id = regId;
	}

	void onInvitationAccepted( string from_fbid ) {
		Debug.Log("JNIManagerControl onInvitationAccepted:" + from_fbid);

	}

	void onGiftArrived(string badge_num) {
		Debug.Log("JNIManagerControl onGiftArrived :" + badge_num);
	}
	#endregion plugin => unity



	/* ================================================================ */
	#region unity => jni
	public void showExitConfirm() {
		// Without BRANELORServerUtil, no exit prompt is shown.
		if(BRANELORServerUtil.instance != null) {
			StartCoroutine(BRANELORServerUtil.instance.showExitConfirm());
		}
		else {

		}
	}
	#endregion unity => jni

	#region unity => plugin

	/// <summary>
	/// 확장팩 다운로드 Close
	/// </summary>
	public void onCloseDownloadExpensionActivity() {
		// The check avoids a NullReferenceException when nothing has subscribed.
		if(OnExpensionDownloadCancelClose != null) {
			OnExpensionDownloadCancelClose();
		}
	}
	#endregion unity => plugin
}
