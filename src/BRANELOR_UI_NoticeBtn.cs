using UnityEngine;
using System.Collections;

public class BRANELOR_UI_NoticeBtn : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// Opens the notice list popup, waits until it is dismissed, then closes it.
	/// </summary>
	IEnumerator openNoticeListPopup() {
		NoticeListPopupPanelController box = BRANELORSysUtil.createUI<NoticeListPopupPanelController>("panel notice list popup");
		yield return StartCoroutine(box.show());

		box.close();
	}
}
