using UnityEngine;
using System.Collections;

/// <summary>
/// The lobby's points panel: shows the points held and tells the player, one box at a time, about
/// each point alarm the server sent since the last check.
/// </summary>
public class UICMS_PointPanelControl : MonoBehaviour {
	public UILabel lblPoints;

	bool isProcessing;

	void OnEnable() {
		updatePoints();
	}

	public void processPointAlarm() {
		updatePoints();
		if(isProcessing)
			return;
		ArrayList alarms = GameProgressManager.GetInstance().PointAlarm;
		if(alarms == null || alarms.Count == 0)
			return;
		StartCoroutine(coShowAlarms(alarms));
	}

	void updatePoints() {
		if(lblPoints != null && KKHomeManager.instance != null)
			lblPoints.text = KKHomeManager.instance.getPoints().ToString(AppConfig.kScoreFormat);
	}

	// An alarm is either the message itself or a table with "msg" (and optionally "title").
	IEnumerator coShowAlarms(ArrayList alarms) {
		isProcessing = true;
		while(alarms.Count > 0) {
			object alarm = alarms[0];
			alarms.RemoveAt(0);

			string title = TextManager.GetText("POINT_ALARM_TITLE");
			string body = alarm as string;
			Hashtable h = alarm as Hashtable;
			if(h != null) {
				if(h["title"] != null)
					title = h["title"].ToString();
				body = h["msg"] != null ? h["msg"].ToString() : string.Empty;
			}
			if(string.IsNullOrEmpty(body))
				continue;

			UIMCSMessageBox box = KKHomeTools.createMsgBox(title, body, TextManager.GetText("DIALOG_OK"), string.Empty);
			yield return StartCoroutine(box.show());
			box.close();
		}
		isProcessing = false;
		updatePoints();
	}
}
