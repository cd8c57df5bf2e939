/*
 * A mailbox popup. show fires the open event, plays the alert sound and the show effect, and fills
 * the grid from the Mailbox in RemoteLevelLoadManager. It then waits until a button sets
 * btnPressed. With an empty mailbox it instead shows the no-record panel, disables accept-all, and
 * hides the scroll panel's loading panel.
 */
using UnityEngine;
using System.Collections;

public class MessagePanelController : UIMCSMessageBox {
	public UIGrid grid;
	public GameObject cellPrefab;

	public bool mailboxLoaded;
	public UIMCSScrollPanelInbox scrollPanel;

	public UIButton btnAcceptAll;

	public UIPanel pnlNoRecord;

	public void OnEnable(){
		KakaoManager.OnLogout += onLogout;
	}
	
	public void OnDisable(){
		KakaoManager.OnLogout -= onLogout;
		base.OnDisable();
	}
	// Use this for initialization
	void Start () {
		base.Start();
			
	}

	private IEnumerator coLoadMailbox(){
		
		if( RemoteLevelLoadManager.instance.Mailbox.Count > 0 ){
			yield return StartCoroutine( scrollPanel.coFillGrids() );
			pnlNoRecord.gameObject.SetActive(false);
		}else{
			btnAcceptAll.isEnabled = false;
			pnlNoRecord.gameObject.SetActive(true);
			scrollPanel.GetComponent<UIMCSScrollPanelInbox>().loadingPanel.gameObject.SetActive(false);

		}
		
	}
	
	public IEnumerator show(){
		
		fireWinOpen();
		alertSnd();
		doShowEffect();
		
		yield return StartCoroutine( coLoadMailbox() );

		// btnPressed is cleared only after the mailbox loads, so a press made during loading is
		// discarded.
		btnPressed = false;
		yield return null;
		while( ! btnPressed ){
			yield return null;
		}
		
	}

	public void addCell(Hashtable mail, bool refreshCache){
		// Cells come from ObjectPoolController and are parented to the grid before their transform
		// is reset.
		Cell_Inbox lc = ObjectPoolController.Instantiate(cellPrefab).GetComponent<Cell_Inbox>();
		BRANELORSysUtil.makeChild(lc.gameObject, this.grid.gameObject);
		lc.gameObject.transform.localPosition = Vector3.zero;
		lc.gameObject.transform.localRotation = Quaternion.identity;
		lc.gameObject.transform.localScale = new Vector3(1,1,1);

		lc.load(mail, refreshCache);
	}

	public void loadInit(){

	}
	
	public void refresh(){
		grid.Reposition();
	}
	
	/// <summary>
	/// Only re-lays out the grid and removes no cells.
	/// </summary>
	public void onLogout(){
		grid.Reposition();
	}

	
	private IEnumerator showTicketSendPopup(){
		TicketSendPanelController box = BRANELORSysUtil.createUI<TicketSendPanelController>("panel ticket send popup");
		
		yield return StartCoroutine( box.show() );
		box.close();
	}
}
