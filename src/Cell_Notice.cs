/*
 * Shows one notice row in a scrolling list. load stores the notice table and shows its title, and
 * selecting the row opens that notice through the manager singleton's window coroutine.
 */
using UnityEngine;
using System.Collections;

public class Cell_Notice : UIMCSCell {
	public UILabel lblText;
	public UIDragScrollView panelContents;
	public UIDragScrollView panelBG;
	Hashtable notice;
	bool isNullCell;
	Hashtable battleLog;

	public void Awake() {
	}

	/// <summary>
	/// Turns the row into an invisible spacer: contents hidden, background children faded to zero
	/// alpha, and tap input disabled.
	/// </summary>
	public void setNullCell() {
		isNullCell = true;

		panelContents.gameObject.SetActive(false);
		panelBG.gameObject.SetActive(true);
		
		foreach( Transform child in panelBG.transform) {
			child.GetComponent<UIWidget>().alpha = 0;
		}

		this.GetComponent<UIButtonMessage>().enabled = false;
		this.GetComponent<BoxCollider>().enabled = false;
	}
	// create cell contents
	public void load(Hashtable notice) {
		this.notice = notice;
		
		lblText.text = this.notice["title"] as string;
	}
	
	/// <summary>
	/// Reads the table stored by load, so load must run first; nothing opens when the manager
	/// instance is absent.
	/// </summary>
	void onCellSelect() {
		print("open notice:" + notice["id"].ToString());

		if(KakaoLBManager.instance != null) {
			StartCoroutine(KakaoLBManager.instance.openNoticeWindow(notice, true));
		}
	}
}
