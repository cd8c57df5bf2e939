/*
 * Shows the invite panel, with counts of total invites and of today's invites against a daily
 * maximum. show fetches the sent-invitation list from the server, passes the response to
 * GameProgressManager, keeps the nested invitation list, then reveals the scroll panel and waits
 * for a button. The count labels are refreshed whenever GameProgressManager raises its
 * invitation-info event. A static instance lets other code look up invitations by user id.
 */
using UnityEngine;
using System.Collections;

public class InvitePanelController : UIMCSMessageBox
{
	public UIGrid grid;

	public UIMCSScrollPanel scrollPanel;
	public UILabel lblTotalInvitationCnt;
	public UILabel lblTodayInvitationAvailableCnt;
	


	int totalInvitationCount;
	int todayInvitationCount;
	int maxCntPerDay;
	int retryPeriod;
	
	ArrayList invitations;


	/// <summary>
	/// Points to the most recently awakened panel.
	/// </summary>
	public static InvitePanelController instance;



	void OnEnable()
	{
		GameProgressManager.OnInvitationInfoUpdated += HandleOnInvitationInfoUpdated;
	}

	void OnDisable()
	{
		GameProgressManager.OnInvitationInfoUpdated -= HandleOnInvitationInfoUpdated;
		base.OnDisable();
	}

	void HandleOnInvitationInfoUpdated (InvitationInfo info)
	{
		updateInvitationInfo();
	}
	
	UnityEngine.GameObject infoWindow;
	/// <summary>
	/// The reward-info banner is added as a child of the message box before base.Awake runs.
	/// </summary>
	void Awake()
	{
		instance = this;
		if (GameProgressManager.GetInstance().shouldShowInviteRewardInfo ())
		{
			GameObject infoBanner = NGUITools.AddChild(pnlMessageBox.gameObject, Resources.Load ("UI/Invite info banner") as GameObject);
			infoBanner.transform.localPosition = Vector3.zero;
		}
		base.Awake();
	}



	void Start () {	
		base.Start();
		
	}
	
	IEnumerator getInvitationCountByPeriod()
	{
		// Requests the sent invitations. On success the decoded table is synced into
		// GameProgressManager, and the list is read from ht["invitations"]["invitations"].
		MCSWWW www = new MCSWWW(BRANELORServerUtil.instance.getURL_get_sent_invitations());
		yield return StartCoroutine(BRANELORServerUtil.instance.coRequestWWW(www));
		if(www.wwwStatus == MCSWWW.WWW_STATUS.ok)
		{
			Hashtable ht = (Hashtable)DorroRix.MiniJSON.jsonDecode(www.www.text);

			GameProgressManager.GetInstance().syncResult(ht);
			if(ht!=null && ht["invitations"]!=null)
				invitations = (ht["invitations"] as Hashtable)["invitations"] as ArrayList;
			
		}
	}
	
	void updateInvitationInfo()
	{
		lblTotalInvitationCnt.text = string.Format("{0}",GameProgressManager.GetInstance().invitationInfo.totalInvitationCount);	
		lblTodayInvitationAvailableCnt.text = string.Format("{0}/{1}",GameProgressManager.GetInstance().invitationInfo.todayInvitationCount,GameProgressManager.GetInstance().invitationInfo.maxCntPerDay);
	}

	IEnumerator getInvitationCount()
	{
		yield return StartCoroutine(getInvitationCountByPeriod());
	}
	
	/// <summary>
	/// Compares each entry's "uid" as a string against the id, in list order, and returns the first
	/// match or null. It relies on the list filled by the last fetch.
	/// </summary>
	public Hashtable getInvitationByKKUserId(string kkid)
	{
		foreach(Hashtable ht in invitations)
		{
			if( ht["uid"].ToString().Equals(kkid) )
			{
				return ht;
				
			}
		}
		return null;
	}


	public void onDidInvite()
	{
		KKHomeManager.instance.onNeedUpdateContents();
	}

	public IEnumerator show()
	{
		fireWinOpen();

		// The fetch is started by name below so that this call can stop a fetch left over from an
		// earlier show; Unity stops only coroutines started by name in this way.
		StopCoroutine("getInvitationCount");
		if(InviteInfoWindowPopup.needInviteInfoWindowOpen())
		{
			infoWindow = NGUITools.AddChild(pnlMessageBox.gameObject, Resources.Load ("UI/Invite Panel Info Popup Window") as GameObject);
			infoWindow.transform.localPosition = Vector3.one;;
		}
		// The scroll panel stays transparent until the fetch and its own show coroutine have both
		// finished.
		scrollPanel.GetComponent<UIPanel>().alpha = 0;			
		iTween.ValueTo(gameObject,iTween.Hash("from",0,"to" ,1, "time", 0.3f, "onupdate","OnFadeInUpdate"));

		yield return StartCoroutine("getInvitationCount");
		
		yield return StartCoroutine(scrollPanel.show());
		scrollPanel.GetComponent<UIPanel>().alpha = 1;


		btnPressed = false;
		while(!btnPressed)
		{
			yield return null;
		}
		// The info popup added at the start is destroyed once a button has been pressed.
		if(infoWindow!=null)
		{
			Destroy(infoWindow);
		}
	}

	public void cancelDialog()
	{
		print("cancelDialog");
		// The scroll panel is cancelled before the base dialog cancels.
		scrollPanel.cancel();
		base.cancelDialog();	
	}

}
