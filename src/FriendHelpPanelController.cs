using UnityEngine;
using System.Collections;

/// <summary>
/// Popup listing the friends whose commander may come to help in the next game. It loads the help
/// log first (how long until each friend can help again), then the friends, and closes once a
/// helper is picked.
/// </summary>
public class FriendHelpPanelController : UIMCSMessageBox {
	public UIMCSScrollPanelFriendHelp scrollPanel;
	public UIPanel pnlNoRecord;

	public static FriendHelpPanelController instance;

	// uid -> the friend's help log entry (limited_time_left: seconds until the friend can help again).
	public Hashtable helpLogs = new Hashtable();

	protected override void Awake() {
		instance = this;
		base.Awake();
	}

	void OnEnable() {
		KakaoManager.OnRetrieveAppFriendsInfo += HandleOnRetrieveAppFriendsInfo;
		Cell_FriendHelp.OnHelpCommanderSelected += HandleOnHelpCommanderSelected;
	}

	new void OnDisable() {
		base.OnDisable();
		KakaoManager.OnRetrieveAppFriendsInfo -= HandleOnRetrieveAppFriendsInfo;
		Cell_FriendHelp.OnHelpCommanderSelected -= HandleOnHelpCommanderSelected;
	}

	protected override void Start() {
		base.Start();
		toggleNoRecordInfo(false);
		StartCoroutine(retrieveHelpLog(0.5f));
	}

	protected override void onDidPopup() {
		print("onDidPopup");
	}

	IEnumerator retrieveHelpLog(float delay) {
		yield return new WaitForSeconds(delay);
		toggleNoRecordInfo(false);
		scrollPanel.GetComponent<UIPanel>().alpha = 0;

		MCSWWW www = new MCSWWW(BRANELORServerUtil.instance.getURL_help_log());
		yield return StartCoroutine(BRANELORServerUtil.instance.coRequestWWW(www));

		helpLogs.Clear();
		if(www.wwwStatus == MCSWWW.WWW_STATUS.ok) {
			Hashtable r = DorroRix.MiniJSON.jsonDecode(www.www.text) as Hashtable;
			ArrayList logs = r != null ? r["help_log"] as ArrayList : null;
			if(logs != null) {
				foreach(object o in logs) {
					Hashtable log = o as Hashtable;
					if(log != null && log["uid"] != null)
						helpLogs[log["uid"].ToString()] = log;
				}
			}
		}

		KakaoManager.instance.retrieveAppFriends();
	}

	void HandleOnRetrieveAppFriendsInfo() {
		StartCoroutine(coOnLoadAppFriends());
	}

	IEnumerator coOnLoadAppFriends() {
		yield return StartCoroutine(scrollPanel.coFillGrids());
		scrollPanel.GetComponent<UIPanel>().alpha = 1;

		toggleNoRecordInfo(KakaoManager.instance.app_friends_users.Count == 0);
	}

	void HandleOnHelpCommanderSelected() {
		cancelDialog();
	}

	public new void cancelDialog() {
		scrollPanel.cancel();
		base.cancelDialog();
	}

	void toggleNoRecordInfo(bool show) {
		if(pnlNoRecord != null)
			pnlNoRecord.gameObject.SetActive(show);
	}
}
