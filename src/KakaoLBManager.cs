using UnityEngine;
using System;
using System.IO;
using System.Collections;

public class KakaoLBManager : MonoBehaviour
{

	public					static KakaoLBManager 		instance;
	public 					static string		 		docFolder;
	public 		GameObject 	uiPanelRanking;
	
	public 		UICMS_PointPanelControl						uiPanelPointPanel;

	public 					GameObject 					noEntryInstruction;
	public 		Hashtable 	FBFriendsNamesArrayList		= new Hashtable();
			
	public 					ArrayList					leaderboards;
	
	private 				LastweekRankingPanelController     
														lastWeekBox;

	private 		bool 	needConfirmBeforeUpgradeActiveWeapon;
	
	public  		string 	fbIds								 { get; set; }
	public 			int 	selectedRankingCellIndex     		 { get; set; }

	private 				UIMCSMessageBox				settings;
	private 				UIMCSSpinBox 				spinbox;

	private static 			string kFBListNamesCacheKey 		= "DF_FBFriendsNames";
	public static 			string cfoldernm 				 	= "fbcache";

	
	private 		float 		originalBGMvolume;

	private 		MessagePanelController
														messageBox;

	private 		bool 		isInviteLoaded 				 		= false;
	//---------------------------------
	// check new mail
	//---------------------------------
	private 		float 		newMailCheckInterval;

	private 		bool 		processedNoEntry;
	private 		bool 		needShowLastWeek;
	private 		int 		loadLeaderBoardRetryCnt;
	/// <summary>
	/// Starts at positive infinity so the first Update call passes the interval check and polls the
	/// mailbox at once; after that the timer resets to zero on each poll.
	/// </summary>
	private 		float 		elapsed 							= float.PositiveInfinity;

	
	void OnEnable()
	{
		KakaoManager.OnSentTicket    += OnSentTicket;
		KakaoManager.OnSentTicketFailed +=OnSentTicketFailed;

		KakaoManager.OnPostStoryComplete += OnPostStoryComplete;
		KakaoManager.OnPostStoryFailed += OnPostStoryFailed;

		KakaoManager.OnCaulySquareClosed += OnCaulySquareClosed;

	}

	void OnDisable()
	{
		KakaoManager.OnSentTicket        -= OnSentTicket;
		KakaoManager.OnSentTicketFailed -=OnSentTicketFailed;

		KakaoManager.OnPostStoryComplete -= OnPostStoryComplete;
		KakaoManager.OnPostStoryFailed -= OnPostStoryFailed;
		KakaoManager.OnCaulySquareClosed -= OnCaulySquareClosed;

	}

	void OnApplicationPause (bool pause) {
		if(!pause)
		{
			if(KakaoManager.instance && KakaoManager.instance.isAuthenticated() )
			{
			}

		}
	} 

	public void onMessageBoxClosed()
	{
		StartCoroutine( coProcessMessage() );
	}

	IEnumerator coProcessMessage()
	{
		// Waits one frame so the closed message box is gone before the point alarm runs.
		yield return null;
		uiPanelPointPanel.processPointAlarm ();

	}

	#region kakao request
	
	
	public void sendTicketMsg(string to)
	{	

		KakaoManager.instance.sendMsg( to, string.Empty, string.Empty,
		                              KKHomeManager.KK_MESSAGE_TYPE.ticket, GameProgressManager.GetInstance().KakaoMsgTemplates["send_ticket"].ToString (), string.Empty,
		                              GameProgressManager.GetInstance().KakaoMsgTemplates["kTicketSendMsgImgUrl_cache"].ToString () ,
		                              KakaoManager.instance.localuser["nickname"].ToString (), string.Empty );
	}

	public void OnSentTicketFailed(string err)
	{
		string kakaoErrorMessage = KKHomeManager.instance.getKakaoErrorMessage( err );
		// Adds the error detail on its own line only when a mapped message exists.
		string _detail = kakaoErrorMessage.Equals(string.Empty) ? string.Empty : ( "\n" + kakaoErrorMessage );
		alert(TextManager.GetText("TICKET_SENT_FAIL_TITLE")+"("+err+")", TextManager.GetText("TICKET_SENT_FAIL_BODY")+_detail );
	}

	public void OnSentTicket()
	{
		toast(TextManager.GetText("TICKET_SENT_TITLE"),TextManager.GetText("TICKET_SENT_BODY"));
	}

	public void OnPostStoryFailed(string err)
	{
		string kakaoErrorMessage = KKHomeManager.instance.getKakaoErrorMessage( err );
		string _detail = kakaoErrorMessage.Equals(string.Empty) ? string.Empty : ( "\n" + kakaoErrorMessage );
		alert(TextManager.GetText("POST_STORY_FAIL_TITLE")+"("+err+")", TextManager.GetText("POST_STORY_FAIL_BODY")+_detail );
	}
	
	public void OnCaulySquareClosed()
	{
		print( "OnCaulySquareClosed");
	}
	
	public void OnPostStoryComplete()
	{
		StartCoroutine( coLogPostStory() );
	}
	IEnumerator coLogPostStory()
	{
		MCSWWW www 	= new MCSWWW ( BRANELORServerUtil.instance.getURL_click("kas_posting") );
		KKHomeTools.setLoading(true);
		yield return StartCoroutine( BRANELORServerUtil.instance.coRequestWWW ( www ) );
		if(www.wwwStatus == MCSWWW.WWW_STATUS.ok)
		{
			if (AppConfig.isSandBox)
			{
				print( "story posting logging ->ok");
			}
		}
		else
		{
			if (AppConfig.isSandBox)
				print( "story posting logging ->fail");
		}
		KKHomeTools.setLoading(false);

		// The completion toast is shown whether or not the posting log request succeeded.
		toast(TextManager.GetText("POST_STORY_COMPLETE_TITLE"), TextManager.GetText("POST_STORY_COMPLETE_BODY") );
	}

	#endregion kakao request
	
	#region coroutine
	
	IEnumerator showLastweekRanking()
	{
		lastWeekBox  						= ( Instantiate( Resources.Load("UI/panel lastweek") ) as GameObject ).GetComponent<LastweekRankingPanelController>();
		AudioController.Play("fx_game_wind");
		lastWeekBox.gameObject.SetActive(true);

		lastWeekBox.setText(string.Empty, string.Empty, string.Empty, TextManager.GetText("CLOSE"));

		yield return StartCoroutine( lastWeekBox.show() );
		// The new-tournament alert appears only after the last-week panel has closed.
		lastWeekBox.close();
		
		
		yield return StartCoroutine( openInfoNewTournamentHasStarted() );
	}
	
	
	#endregion coroutine
	
	#region  in content window

	public IEnumerator onClickTutorialReset()
	{
		UIMCSMessageBox box = KKHomeTools.createMsgBox( TextManager.GetText("TUTORIAL_RESET_TITLE"), TextManager.GetText("TUTORIAL_RESET_BODY"), TextManager.GetText("YES"), TextManager.GetText("NO") );
		yield return StartCoroutine( box.show() );
		
		
		UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT result = box.dialogResult;
		box.close();
		
		if(result == UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT.button_1)
		{
			OS_GameUtil.setShouldStartTutorial();
			GameProgressManager.GetInstance().NeedResetGame = true;
			AudioController.StopMusic();
			LoadSceneManager.LoadLevel("splash");
		}
		
		
	}


#region purchase onClier Control
	public IEnumerator coSelectPlayerProp( GameProgressManager.PLAYER_PROP prop, int index, bool showLoading)
	{
		string item_id = BRANELORServerUtil.instance.getPlayerPropCode( prop, index, GameProgressManager.GetInstance().getPlayerPropLevelByIndex(prop,index)  );
		string qry  			= String.Format("&{0}={1}", "item_id", item_id);
		
		MCSWWW www  = new MCSWWW ( BRANELORServerUtil.instance.getURL_item_select(qry) );
		if(showLoading)
		{
			KKHomeTools.setLoading(true);
		}
		yield return StartCoroutine( BRANELORServerUtil.instance.coRequestWWW ( www ) );
		
		if(www.wwwStatus == MCSWWW.WWW_STATUS.ok)
		{
			Hashtable result 	= (Hashtable)DorroRix.MiniJSON.jsonDecode ( www.www.text );
			GameProgressManager.GetInstance().syncResult(result);
		}	
		if(showLoading)
		{
			KKHomeTools.setLoading(false);
		}
	}
	
	public IEnumerator onClickBuyPlayerProp( GameProgressManager.PLAYER_PROP prop, int index, GameProgressManager.PRICE_TYPE prty)
	{
		GameProgressManager gpm 					= GameProgressManager.GetInstance();
		// Bills purchases skip the unlock check. Any other price type needs the prop to be
		// unlocked first.
		if( prty == GameProgressManager.PRICE_TYPE.bills || gpm.isPlayerPropUnlockedByIndex ( prop, index )  )
		{
			int price	= GameProgressManager.GetInstance().getPlayerPropPriceByIndex(prop, index, prty );
			
			if( KKHomeManager.instance.hasEnoughBudget ( price, prty ) )
			{
				string title 					= TextManager.GetText("CONFIRM_PURCHASE");
				string	body					= TextManager.GetText("CONFIRM_BUY_PLAYER_PROP").Replace("#PRICE#", gpm.getPriceText(price, prty)).Replace("#PROPNAME#", TextManager.GetText( prop.ToString() +"_NAME_"+index.ToString("00") ));
				
				UIMCSMessageBox box 			= KKHomeTools.createMsgBox( title,
				                                                    body,										                                   
				                                                   TextManager.GetText("YES"),
				                                                   TextManager.GetText("NO") );
				yield return StartCoroutine( box.show() );							
				UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT dialogResult = box.dialogResult;
				box.close();
				
				if(dialogResult == UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT.button_1)
				{
					// A fresh purchase always buys level 1 of the prop code. The current level is
					// used only when selecting.
					string item_id 		= BRANELORServerUtil.instance.getPlayerPropCode( prop, index, 1 );
					MCSWWW www 			= new MCSWWW ( BRANELORServerUtil.instance.getURL_buy( item_id, 1 , prty) );
					KKHomeTools.setLoading(true);
					yield return StartCoroutine( BRANELORServerUtil.instance.coRequestWWW ( www ) );
					if(www.wwwStatus == MCSWWW.WWW_STATUS.ok)
					{
						Hashtable result 	= (Hashtable)DorroRix.MiniJSON.jsonDecode ( www.www.text );
						// The local budget is charged only after the server confirms. A failed
						// request charges nothing and shows no alert, and only the loading overlay
						// is cleared.
						KKHomeManager.instance.consumeBudget( price, prty, true );
						gpm.syncResult(result);
						alert(TextManager.GetText("PURCHASE_COMPLETE"), TextManager.GetText("PLAYER_PROP_PURCHASE_COMPLETE"));
						// Equips the new prop right after buying. The loading overlay stays up, so
						// the select call is passed false.
						yield return StartCoroutine( coSelectPlayerProp ( prop, index, false) );
						KKHomeManager.instance.onNeedUpdateContents();
					}
					KKHomeTools.setLoading(false);
				}
			}
			else
			{
				string title 	= KKHomeManager.instance.notEnoughBudgetTitle(prty);
				string	body	= KKHomeManager.instance.notEnoughBudgetConfirmMessage(prty);
				
				UIMCSMessageBox box 			= KKHomeTools.createMsgBox( title,
				                                                    body,										                                   
				                                                   TextManager.GetText("YES"),
				                                                   TextManager.GetText("NO") );
				yield return StartCoroutine( box.show() );
				UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT dialogResult = box.dialogResult;
				box.close();
				if(dialogResult == UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT.button_1)
				{
					KKHomeManager.instance.openBudgetShop(prty);
				}
			}
		}
		else
		{
			alert(TextManager.GetText("LOCKED_BTN_TITLE"), TextManager.GetText("_UNLOCK_CHARACTER_INSTRUCTION_")); 
		}
		
		
	}
	
	public IEnumerator onClickUpgradePlayerProp( GameProgressManager.PLAYER_PROP prop, int index, int nextLevel)
	{
		GameProgressManager gpm 					= GameProgressManager.GetInstance();
		
		// A fully upgraded prop is rejected before any availability or price check.
		if (gpm.isPlayerPropLevelFullByIndex ( prop, index ))
		{
			alert( TextManager.GetText("_PLAYER_PROP_FULLY_UPGRADED_TITLE_"), 
			      TextManager.GetText("_PLAYER_PROP_FULLY_UPGRADED_MSG_") );
			yield break;
		}
		
		if(gpm.isPlayerPropAvailbleByIndex ( prop, index  ))
		{
			int price						= gpm.getPlayerPropUpgradePriceByIndex( prop, 
			                                                       index, nextLevel );
			GameProgressManager.PRICE_TYPE prty 	= gpm.getPlayerPropUpgradePriceTypeByIndex( prop, index );
			
			if( KKHomeManager.instance.hasEnoughBudget ( price, prty ) )
			{
				string title 					= TextManager.GetText("CONFIRM_PURCHASE");
				string	body					= TextManager.GetText("CONFIRM_UPGRADE_PLAYER_PROP").Replace("#PRICE#", gpm.getPriceText(price, prty)).Replace("#PROPNAME#", TextManager.GetText( prop.ToString() +"_NAME_"+index.ToString("00") )).Replace("#LEVEL#", nextLevel.ToString());
				
				UIMCSMessageBox box 			= KKHomeTools.createMsgBox( title,
				                                                    body,										                                   
				                                                   TextManager.GetText("YES"),
				                                                   TextManager.GetText("NO") );
				yield return StartCoroutine( box.show() );
				UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT dialogResult = box.dialogResult;
				box.close();
				
				// The level cap is checked only after confirmation. A level above
				// AppConfig.MAX_PET_WEAPON_LEVEL closes the dialog with no request and no message.
				if(dialogResult == UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT.button_1 && nextLevel <= AppConfig.MAX_PET_WEAPON_LEVEL)
				{
					string item_id 		= BRANELORServerUtil.instance.getPlayerPropCode( prop, index, nextLevel );
					MCSWWW www 			= new MCSWWW ( BRANELORServerUtil.instance.getURL_buy( item_id, 1 , prty) );
					KKHomeTools.setLoading(true);
					yield return StartCoroutine( BRANELORServerUtil.instance.coRequestWWW ( www ) );
					if(www.wwwStatus == MCSWWW.WWW_STATUS.ok)
					{
						Hashtable result 	= (Hashtable)DorroRix.MiniJSON.jsonDecode ( www.www.text );
						KKHomeManager.instance.consumeBudget( price, prty, true );
						gpm.syncResult(result);
						alert(TextManager.GetText("PURCHASE_COMPLETE"), TextManager.GetText("PLAYER_PROP_UPGRADE_PURCHASE_COMPLETE"));
						KKHomeManager.instance.onNeedUpdateContents();
					}
					KKHomeTools.setLoading(false);
				}
			}
			else
			{
				string title 	= KKHomeManager.instance.notEnoughBudgetTitle(prty);
				string	body	= KKHomeManager.instance.notEnoughBudgetConfirmMessage(prty);

				UIMCSMessageBox box 			= KKHomeTools.createMsgBox( title,
				                                                    body,										                                   
				                                                   TextManager.GetText("YES"),
				                                                   TextManager.GetText("NO") );
				yield return StartCoroutine( box.show() );
				UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT dialogResult = box.dialogResult;
				box.close();

				if(dialogResult == UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT.button_1)
				{
					KKHomeManager.instance.openBudgetShop(prty);
				}
			}
		}
		else
		{
			alert( TextManager.GetText("CANT_BUY_TITLE"), 
			      TextManager.GetText("_CANT_BUY_UPGRADE_") );}
		
		
	}
	


#endregion purchase onClier Control



	public IEnumerator onClickKakaoUnregister()
	{
		UIMCSMessageBox box =  KKHomeTools.createMsgBox( TextManager.GetText("UNREGISTER_CONFIRM_TITLE"),
		                                                TextManager.GetText("UNREGISTER_CONFIRM_BODY").Replace("##", String.Format("{0:0}", OS_World.instance.register_restriction_time_after_unregister / 3600f)),
		                                                TextManager.GetText("YES"),
		                                                TextManager.GetText("NO") );
		yield return StartCoroutine( box.show() );
						
		UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT result = box.dialogResult;
		box.close();
		
		if(result == UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT.button_1)
		{ 
			MCSWWW www = new MCSWWW ( BRANELORServerUtil.instance.getURL_delete_account() );
			KKHomeTools.setLoading(true);
			yield return StartCoroutine( BRANELORServerUtil.instance.coRequestWWW ( www ) );
			KKHomeTools.setLoading(false);
			// Unregistration goes ahead only on a successful server delete.
			if(www.wwwStatus == MCSWWW.WWW_STATUS.ok)
			{	
				BRANELORHomeController.instance.KakaoUnregister();
			}
		}
	}
	
	IEnumerator onClickBuyMe()
	{
		BRANELORSocialUser ku 					 = getKakaoUserFromRankingCellIndex(selectedRankingCellIndex);
		yield return null;
	}
	
	void ResetPref()
	{
		SecuredPlayerPrefs.DeleteAll();
		SecuredPlayerPrefs.Save();
		alert(TextManager.GetText("USER_PREF_RESET_TITLE"), TextManager.GetText("USER_PREF_RESET_OK"));
	}
	
	IEnumerator onClickPlayerPropWindow( GameProgressManager.PLAYER_PROP prop )
	{
		UIMCSMessageBox propWin 	= (  Instantiate( Resources.Load("UI/player_prop_window_"+prop.ToString()) as GameObject )  as GameObject ).GetComponent<UIMCSMessageBox>();
		yield return StartCoroutine( propWin.show() );
		propWin.close();
	}
	
	void onMenuStripEvent()
	{
		StartCoroutine( BRANELORHomeController.instance.onEventBBS() );
	}
	
	IEnumerator onMenuStripMonsterbook()
	{
		yield return null;
	}
	
	IEnumerator onClickSettings()
	{
		settings 										= ( Instantiate( Resources.Load("UI/panel settings") as GameObject ) as GameObject ).GetComponent<UIMCSMessageBox>();
		settings.gameObject.SetActive(true);
		yield return StartCoroutine( settings.show() );
		settings.close();
	}
	
	IEnumerator onClickPointBox()
	{
		spinbox 										= ( Instantiate( Resources.Load("UI/panel spin") as GameObject ) as GameObject ).GetComponent<UIMCSSpinBox>();
		spinbox.gameObject.SetActive(true);
		
		yield return StartCoroutine( spinbox.show() );
		spinbox.close();
	}
	
	public void upgradeResultFx()
	{
		// Restarting by name cancels a running effect, so the BGM dip does not stack. A cancelled
		// run never restores the volume itself; the next run restores it after its own wait.
		StopCoroutine("upgradeFx");
		StartCoroutine("upgradeFx");
	}
	
	IEnumerator upgradeFx()
	{
		// Captures the BGM volume only while the field is still 0. A cancelled run leaves the 0.15
		// dip in place, but the saved value is not overwritten with it. If the real BGM volume is
		// 0, it is read again on every call.
		if(originalBGMvolume == 0 )
		{
			originalBGMvolume 					= AudioController.GetCategoryVolume("BGM");
		}
		
		AudioController.SetCategoryVolume("BGM", 0.15f);
		AudioController.Play("fx_game_wind");
		// The music stays at 0.15 for 2.5 seconds while the wind effect plays, then the captured
		// volume comes back.
		yield return new WaitForSeconds(2.5f);
		AudioController.SetCategoryVolume("BGM", originalBGMvolume);
	}
	public void onUnregister()
	{
		if( settings )
		{
			settings.close();
		}
		
		SecuredPlayerPrefs.DeleteAll();
		SecuredPlayerPrefs.Save();
		PlayerPrefs.DeleteAll();
		PlayerPrefs.Save();
	}
	
	public void onLogout()
	{
		settings.close();
	}
	
    #endregion
	
	#region ingame boost 
	
	IEnumerator coShowGoldBarShopExtra()
	{
		UIMCSGoldbarShopExtra extra 				= BRANELORSysUtil.createUI<UIMCSGoldbarShopExtra>("panel shop goldbar extra");
		extra.setProduct( GameProgressManager.GetInstance().goldbar_extra );
		yield return StartCoroutine( extra.show() );
		extra.close();
	}

	
	#endregion ingame boast
	
	
	#region invite
	
	IEnumerator onClickInvite()
	{
		InvitePanelController inviteBox	=   ( Instantiate( Resources.Load("UI/panel invite friends") ) as GameObject ).GetComponent<InvitePanelController>();

		inviteBox.gameObject.SetActive(true);

		yield return StartCoroutine( inviteBox.show() );
		inviteBox.close();
	}
	
	#endregion invite
	#region mail box

	IEnumerator onClickMessage()
	{
		// Refreshes the mailbox from the server before the inbox panel is built, so the panel
		// lists current mail.
		yield return StartCoroutine( checkMails() );
		messageBox 										=  ( Instantiate( Resources.Load("UI/panel inbox") ) as GameObject ).GetComponent<MessagePanelController>();
		messageBox.gameObject.SetActive(true);
		yield return StartCoroutine( messageBox.show() );
		if(messageBox.dialogResult == UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT.button_1)
		{
			MCSWWW www 										= new MCSWWW ( BRANELORServerUtil.instance.getURL_accept_all_mails() );
			KKHomeTools.setLoading(true);
			yield return StartCoroutine( BRANELORServerUtil.instance.coRequestWWW ( www ) );
			KKHomeTools.setLoading(false);
			if(www.wwwStatus == MCSWWW.WWW_STATUS.ok)
			{
				messageBox.gameObject.SetActive(false);
				Hashtable result 							= (Hashtable)DorroRix.MiniJSON.jsonDecode ( www.www.text );
				GameProgressManager.GetInstance().syncResult(result);
				
				// Walks backwards because RemoveAt shifts later items down. Going forward would
				// skip the entry right after each removal.
				for(int i=RemoteLevelLoadManager.instance.Mailbox.Count-1 ; i >= 0 ; i--)
				{					
					Hashtable mail = RemoteLevelLoadManager.instance.Mailbox[i] as Hashtable;
					// Mail flagged show_always "1" stays in the box and is only marked accepted.
					// Every other mail is dropped after accept-all. A missing show_always key
					// throws here.
					if(!mail["show_always"].Equals("1"))
					{
						RemoteLevelLoadManager.instance.Mailbox.RemoveAt(i);
					}
					else
					{
						mail["accepted"] 							= "1";
					}
				}
				
				alert(TextManager.GetText("INBOX_ACCEPT_ALL_TITLE"), TextManager.GetText("INBOX_ACCEPT_ALL_COMPLETE"));
			}
		}
		// Runs whatever the dialog result or request outcome was, so the inbox is always closed.
		messageBox.close();		
	}

	
	IEnumerator checkMails()
	{
		MCSWWW www 										= new MCSWWW ( BRANELORServerUtil.instance.getURL_get_mailbox() );
		yield return StartCoroutine( BRANELORServerUtil.instance.coRequestWWW ( www ) );
		if(www.wwwStatus == MCSWWW.WWW_STATUS.ok)
		{
			Hashtable result 							= (Hashtable)DorroRix.MiniJSON.jsonDecode ( www.www.text );
			ArrayList newMailbox  						= result["mail_box"] as ArrayList;
			syncMail( newMailbox );
		}
		
	}
	
	public void syncMail(ArrayList newMailbox)
	{
		int before 										= RemoteLevelLoadManager.instance.Mailbox.Count;

		// Walks the server list from last to first and inserts each unseen mail at index 0. Server
		// order is kept at the head of the local list: for a server list A, B, C with none known,
		// the loop inserts C, then B, then A, giving A, B, C, followed by the older mail.
		for(int i = newMailbox.Count-1; i >= 0; i--)
		{
			Hashtable ht 								= newMailbox[i] as Hashtable;
			string id 									= ht["id"].ToString();
			bool add 									= true;
			
			// Matches on "id" with Equals against a string. A stored id held as a number never
			// equals the string form, so that mail would be added again. Duplicates within one
			// server batch are not filtered against each other either.
			foreach(Hashtable mailBox in RemoteLevelLoadManager.instance.Mailbox)
			{
				if(mailBox["id"].Equals(id))
				{
					add 								= false;
					break;
				}
			}
			if(add)
			{
				RemoteLevelLoadManager.instance.Mailbox.Insert(0, ht);
			}
		}
		
		// Only a larger count counts as new mail. This method never removes entries, so the count
		// cannot drop here.
		if(before < RemoteLevelLoadManager.instance.Mailbox.Count)
		{
			MessageCountControl.instance.setNewMail(true);
			
			string title 							=  TextManager.GetText("NEW_MAIL_ARRIVED_TITLE");
			string	body							=  TextManager.GetText("NEW_MAIL_ARRIVED_BODY");
			
			BRANELOREventNotifierBinding.branelorNofityEvent( title , body,  "en-notice.png", 1.4f);
		}
	}
	
	#endregion mail box 
	#region alert
	public void alert(string title, string body)
	{
		StartCoroutine( coAlert(title, body) );
	}
	
	public void alert(string title, string body, float z)
	{
		StartCoroutine( coAlert(title, body, z) );
	}
	public void toast(string title, string body)
	{
		StartCoroutine( coToast(title, body) );
	}
	
	
	IEnumerator coAlert(string title, string body )
	{
		UIMCSMessageBox box = KKHomeTools.createMsgBox(title, body, TextManager.GetText("DIALOG_OK"), string.Empty );
		yield return StartCoroutine( box.show() );
		box.close();	
	}
	
	IEnumerator coAlert(string title, string body, float z )
	{
		UIMCSMessageBox box = KKHomeTools.createMsgBox(title, body, TextManager.GetText("DIALOG_OK"), string.Empty, z );
		yield return StartCoroutine( box.show() );
		box.close();
	}
	
	IEnumerator coToast(string title, string body )
	{
		UIMCSMessageBox box = KKHomeTools.createMsgBox(title, body, string.Empty, string.Empty );
		yield return StartCoroutine( box.show(1f) );
		box.close();	
	}
	
	IEnumerator coAlertUpgradeWeaponResult(string title, string body )
	{
		yield return null;
	}
	
	public void onArrivedHeartBoxDidSelect()
	{
												
	}
#endregion alert
	
	
	
	// INSTNACE METHODS

	void Awake()
	{
		instance = this;
		if ( noEntryInstruction  )	noEntryInstruction.SetActive(false);
		setupDocFolder();
		BRANELORSysUtil.p( "cache doc folder:" +  KakaoLBManager.docFolder );
		setupCache();
		newMailCheckInterval 							= GameProgressManager.GetInstance().mailboxPollInterval;
	}
	
	private static void setupDocFolder()
	{
		docFolder 							= Application.persistentDataPath;
	}
	
	
	private void setupCache()
	{
		BRANELORCacheUtil.initCache("cache_friends_list"	, AppConfig.kCacheIntervalMaxFBFriendsList);
		BRANELORCacheUtil.initCache("cache_profile", AppConfig.kCacheIntervalMaxFBProfile);
	}
	
	void Start()
	{
		// The loading overlay shown here stays up until a leaderboard load turns it off.
		KKHomeTools.setLoading(true);
		if (uiPanelRanking)
		{
			showPanel(uiPanelRanking, false, false);
		}
		
		bool spin_enabled 			= GameProgressManager.GetInstance().spin_enabled;
		StartCoroutine( setSystemSleepTimerToDefault() );
	}
	
	public void hideMyPanel()
	{
	}
	
	public void restoreMyPanel()
	{
	}
	
	IEnumerator modeRankingResize()
	{
		yield return new WaitForSeconds(0.2f);
	} 
	
	private BRANELORSocialUser getKakaoUserFromRankingCellIndex(int rankingCellIndex)
	{
		return BRANELORLeaderboard.instance.getUser(rankingCellIndex);
	}

	
	public void needUpdateDetailInfo(int position, BRANELORSocialUser ku)
	{
		RankingPanelController pc						= uiPanelRanking.GetComponent<RankingPanelController>();
		pc.displayMyInfo( position, ku);
	}
	

	public void onRankingCellSelected(int selectedIndex)
	{
	}
	private void showPanel(GameObject panel, bool show, bool animation)
	{
		panel.SetActive(show);
	}

	public void initContentsPanels()
	{
		setModeRanking();
	}
	
	public IEnumerator pickSpaceSpin ()
	{
		UIMCSSpaceSpinBox spaceSpinBox 				= BRANELORSysUtil.createUI<UIMCSSpaceSpinBox>("panel space spin");
		yield return StartCoroutine( spaceSpinBox.show() );
		spaceSpinBox.close();
	}
	
	private void setModeRanking()
	{
		showPanel(uiPanelRanking, true, false);
		loadLeaderBoard();
	}
		
	public void setModeInvite()
	{
		if (!isInviteLoaded) { loadInvite(); }
	}

	public void InitAndLoadFriendsList()
	{
	}

	public string chachedFBName(string fbid)
	{
		// On a miss, the whole in-memory map is replaced from the saved cache and any unsaved
		// names are discarded. An empty or missing cache string decodes to null, and the lookup
		// that follows then throws.
		if(!FBFriendsNamesArrayList.ContainsKey(fbid))
		{
			FBFriendsNamesArrayList 					= ( Hashtable )DorroRix.MiniJSON.jsonDecode ( PlayerPrefs.GetString ( kFBListNamesCacheKey ) );
		}
		string cachedString 							= FBFriendsNamesArrayList[fbid] as string;
		return cachedString;
	}

	public void checkInvitation()
	{
	}

	public void onInvitationAccepted(string from_fbid)
	{
		loadAcceptInvitation( from_fbid );
	}

	public void handleRemoteMessage()
	{
	}
	
	public void loadAcceptInvitation(string from_fbid)
	{
		StartCoroutine(coLoadAcceptInvitation (from_fbid) );
	}
	
	
	public string isSandBox()
	{
		return AppConfig.isSandBox?"1":"0";
	}
	
	IEnumerator coLoadAcceptInvitation(string from_fbid)
	{
		yield return null;
	}
	
	void Update()
	{
		elapsed 										+= Time.deltaTime;
		if(elapsed > newMailCheckInterval)
		{
			// Stops the coroutine by name before starting it again, so only one poll runs at a
			// time. This works only because checkMails is started by its string name here;
			// instances started through the IEnumerator overload, as in onClickMessage, are not
			// stopped by this call.
			StopCoroutine("checkMails");
			StartCoroutine("checkMails");
			elapsed 									= 0;
		}
	}
	
	public void showHeartGiftList(ArrayList gifts)
	{
	}

	public void onLoginStateChanged(bool isLogin)
	{
	}
	public void loadLeaderBoard()
	{	
		KKHomeTools.setLoading(true);
		StartCoroutine(coLoadLeaderBoard(false) );
	}
	
	public IEnumerator refreshLeaderBoard()
	{
		yield return StartCoroutine(coLoadLeaderBoard ( true ));
	} 

	public static int SortByThisWeekScore (object a, object b) 
	{
		// Ascending by score, which puts the lowest first. The cast to int throws if a score is
		// stored as another numeric type.
		return ((int)((Hashtable)a)["score"]).CompareTo ((int)((Hashtable)b)["score"]);
	}
	
	public bool isMine(string id)
	{
		return KakaoManager.instance.isLocalUser(id); 
	}

	public IEnumerator coLoadLeaderBoard (bool isReload)
	{ 
		RankingPanelController panelCon					= uiPanelRanking.GetComponent<RankingPanelController>();

		MCSWWW www 										= new MCSWWW ( BRANELORServerUtil.instance.getURL_home() );
		yield return StartCoroutine( BRANELORServerUtil.instance.coRequestWWW ( www ) );
		if(www.wwwStatus == MCSWWW.WWW_STATUS.ok)
		{
			Hashtable result 							= (Hashtable)DorroRix.MiniJSON.jsonDecode ( www.www.text );
			GameProgressManager.GetInstance().syncResult(result);
		}

		yield return null;
		KKHomeTools.setLoading(false);

		// A reload only refreshes the data. The post-load popup chain runs only on a first load.
		if(!isReload) 
		{
			StartCoroutine(onDidLoadLeaderBoard());
		}
	}

	IEnumerator loadNotice()
	{
		MCSWWW www 										= new MCSWWW ( BRANELORServerUtil.instance.getURL_check_notice() );
		yield return StartCoroutine( BRANELORServerUtil.instance.coRequestWWW ( www ) );
		if(www.wwwStatus == MCSWWW.WWW_STATUS.ok)
		{
			GameProgressManager.GetInstance().remoteNotice  		= ( Hashtable )DorroRix.MiniJSON.jsonDecode( www.www.text );
		}
	
	}

	/// <summary>
	/// Runs once after the first lobby load, in a fixed order: notices, first commander, school
	/// select, last-week ranking, notice popups, daily stamp, point alarm, battle log, coaching,
	/// then cross reward. Each step waits for the one before it, so popups never overlap.
	/// </summary>
	IEnumerator onDidLoadLeaderBoard()
	{
		print ( "onDidLoadLeaderBoard");

		// Notices must be fetched before openNotice and openInvitationEvent read
		// remoteNotice["notice"]. If the request fails, an earlier or null remoteNotice is used
		// instead.
		yield return StartCoroutine( loadNotice() );


		if(!OS_GameUtil.hasCommander())
		{
			yield return StartCoroutine( coPickFirstCommander() );
		}
		
		if(GameProgressManager.GetInstance().shouldOpenSchoolSelectWindow())
		{
			yield return StartCoroutine(coSelectSchool());
		}
		
		
		
		if( needShowLastWeek )
		{
			yield return StartCoroutine( doInfoNewTournamentStart(BRANELORSysUtil.toInt(GameProgressManager.GetInstance().Round) ) );
		}
		
		
		
		yield return StartCoroutine( openNotice(false) );
		yield return StartCoroutine( openDailyStamp(false) );
		
		uiPanelPointPanel.processPointAlarm ();
		
		if(GameProgressManager.GetInstance().newVsBattleLogCnt > 0)
		{
			// The counter is cleared before the log opens, so the log does not auto-open again on
			// a later lobby load.
			GameProgressManager.GetInstance().newVsBattleLogCnt = 0;			
			yield return StartCoroutine( onMenuStripVSBattleLog()  ) ;
		}
		
		// Loading is shown during the 0.45-second settle. It is hidden before each coach runs, and
		// hidden again once every coach is done.
		KKHomeTools.setLoading(true);
		yield return new WaitForSeconds(0.45f);
		MCSUI_INGAME_COACH[] scriptedCoaches                                = FindObjectsOfType<MCSUI_INGAME_COACH>();
		foreach( MCSUI_INGAME_COACH coach in scriptedCoaches )
		{
			KKHomeTools.setLoading(false);
			yield return StartCoroutine( coach.doCoach() ) ;
			// Stops at the first coach that reports a match, so at most one scripted coaching flow
			// plays per load.
			if (coach.isMatched) break;
		}
		KKHomeTools.setLoading(false);
		
		yield return StartCoroutine( CrossShockManager.instance.coCheckReward() );
	}
	
	IEnumerator coPickFirstCommander()
	{
		yield return StartCoroutine( OS_PlayerCoachManager.instance.instructionDialog(UIMCS_OpertorDialog.FACE_EXPRESSION.INFO, 1, "HOME_COACH_PICK_FIRST_COMMANDER", false, true) );
		yield return StartCoroutine( coOnClickBuyNewCommander() );
		// Repeats the scolding prompt and the gacha until the player owns at least one commander.
		// Leaving the gacha without buying loops here.
		while( OS_PlayerData.instance.inventoryCommanders.Length == 0)
		{
			yield return StartCoroutine( OS_PlayerCoachManager.instance.instructionDialog(UIMCS_OpertorDialog.FACE_EXPRESSION.BAD, 1, "HOME_COACH_PICK_FIRST_COMMANDER_REINFORM", false, true) );
			yield return StartCoroutine( coOnClickBuyNewCommander() );
		}
		yield return StartCoroutine( OS_PlayerCoachManager.instance.instructionDialog(UIMCS_OpertorDialog.FACE_EXPRESSION.GOOD, 1, "HOME_COACH_PICK_FIRST_COMMANDER_CONGRATURATION_01", false, true) );
		yield return StartCoroutine( OS_PlayerCoachManager.instance.instructionDialog(UIMCS_OpertorDialog.FACE_EXPRESSION.INFO, 1, "HOME_COACH_PICK_FIRST_COMMANDER_CONGRATURATION_02", false, true) );
	}
	
	public void openDailyStamp()
	{
		StartCoroutine ( openDailyStamp(true) );
	}
	
	IEnumerator openDailyStamp ( bool forceOpen )
	{

	
		if ( forceOpen || GameUtil.needOpenDailyStamp() || GameUtil.isDailyStampUpdate() )
		{
			print("openDailyStamp");
			
			UIMCSMessageBox box  =  ( Instantiate( Resources.Load ( "UI/panel daily stamp" ) ) as GameObject ).GetComponent<UIMCSMessageBox>();
			yield return StartCoroutine( box.show() );
			box.close();
			GameUtil.setDailyStampOpend();
		}
	}
	
	IEnumerator setSystemSleepTimerToDefault()
	{
		yield return null;
		// Deferred by one frame, then screen sleep goes back to the system setting.
		Screen.sleepTimeout 							= SleepTimeout.SystemSetting;
	}
	
	IEnumerator openInvitationEvent()
	{
		yield return StartCoroutine( openInvitationEvent(true) );
	}
	
	IEnumerator openInvitationEvent( bool force )
	{
		
		if(!GameProgressManager.GetInstance().isLivedVersion()  )
		{
			
			if(AppConfig.isSandBox)
			{
				print (">>>>>>>>>>>>>>>>>>>>>     not lived: openInvitationEvent nothing");
			}
			
			if(force)
			{
				yield return StartCoroutine( onClickInvite() );
			}
			
			yield break;
		}
		
		ArrayList notices 								= GameProgressManager.GetInstance().remoteNotice["notice"] as ArrayList;
		bool opend										= false;
		for(int i=0; i < notices.Count; i++)
		{
			Hashtable aNotice 							= notices[i] as Hashtable;
			string event_id 							= aNotice["id"].ToString();
			if(force || DateTime.Now > getNoticePopupNextOpenTimer(event_id))
			{
				if(GameUtil.isInvitationEvent(aNotice))
				{
					setNoticePopupNextOpenTimer(event_id);
					opend 								= true;
					InvitationEventPanelController box	= (Instantiate( Resources.Load("UI/panel invitation event") ) as GameObject).GetComponent<InvitationEventPanelController>();
					box.setContent(aNotice);
					box.setText(string.Empty, string.Empty, string.Empty, TextManager.GetText("CLOSE"));
					yield return StartCoroutine( box.show() );
					
					GameProgressManager.GetInstance().setReadNotice ( aNotice["id"].ToString() );
					
					bool shouldHandlePositiveLink 	= false;
					string positiveLink 			= string.Empty;
					if(box.dialogResult == UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT.link)
					{
						shouldHandlePositiveLink 	= true;
						positiveLink 				= box.positiveLink;
					}
					
					box.close();
					
					if(shouldHandlePositiveLink)
					{
						yield return StartCoroutine( handlePopupPositiveLink( positiveLink, null ) );
					}
					
				}
			}
		}
	}
	
	IEnumerator coSelectSchool()
	{
		UIMCSMessageSchoolSelectBox box = ( Instantiate( Resources.Load("UI/panel school select") ) as GameObject ).GetComponent<UIMCSMessageSchoolSelectBox>();
		yield return StartCoroutine( box.show() );
		if(box.dialogResult == UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT.button_1)
		{
			print ("school selected = refresh");
			yield return StartCoroutine( refreshLeaderBoard() );
			KKHomeManager.instance.onNeedUpdateContents();
		}
		box.close();
	}
	
	public IEnumerator confirmEncourageSchoolSelect ()
	{
		UIMCSMessageBox box  = KKHomeTools.createMsgBox( TextManager.GetText("ENCOURAGE_SCHOOL_SELECT_TITLE"), 
		                                                TextManager.GetText("ENCOURAGE_SCHOOL_SELECT_BODY"), 
		                                                TextManager.GetText("YES"),
		                                                TextManager.GetText("NO") );
		yield return StartCoroutine( box.show() );
		UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT result 	= box.dialogResult;
		box.close();
		
		if(result == UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT.button_1)
		{
			yield return StartCoroutine( coSelectSchool() );
		}
	}

	IEnumerator onMenuStripSchoolRankingLocal()
	{
		if(!GameProgressManager.GetInstance().hasSchool())
		{
			yield return StartCoroutine( confirmEncourageSchoolSelect() );
		}
		else
		{
			UIMCSMessageSchoolRanking box	= ( Instantiate( Resources.Load("UI/panel school ranking") ) as GameObject ).GetComponent<UIMCSMessageSchoolRanking>();
			yield return StartCoroutine( box.show(UIMCSMessageSchoolRanking.RankingType.RANKING_LOCAL) );
			box.close();
		}
	}
	
	IEnumerator onMenuStripSchoolRankingGlobal()
	{
		UIMCSMessageSchoolRanking box	= ( Instantiate( Resources.Load("UI/panel school ranking") ) as GameObject ).GetComponent<UIMCSMessageSchoolRanking>();
		yield return StartCoroutine( box.show(UIMCSMessageSchoolRanking.RankingType.RANKING_GLOBAL) );
		box.close();
	}
	
	
	
	IEnumerator openNotice(bool force)
	{
		
		if(!GameProgressManager.GetInstance().isLivedVersion())
		{
			
			if(AppConfig.isSandBox)
			{
				print (">>>>>>>>>>>>>>>>>>>>>     not lived: openNotice nothing");
			}
			
			if(force)
			{
				yield return StartCoroutine( coAlert(TextManager.GetText("NO_EVENT__CANTOPEN_TITLE"), TextManager.GetText("NO_EVENT_CANTOPEN_BODY")) );
			}
			
			yield break;
		}
		
		ArrayList notices = GameProgressManager.GetInstance().remoteNotice["notice"] as ArrayList;
		for(int i=0; i < notices.Count; i++)
		{
			Hashtable aNotice = notices[i] as Hashtable;
			yield return StartCoroutine( openNoticeWindow(aNotice, false) );
		}
	}
	
	public IEnumerator openNoticeWindow(Hashtable aNotice, bool forceOpen)
	{
		string event_id 								= aNotice["id"].ToString();
		// Any open_every_time value above 0 skips the 24-hour snooze. A missing or non-integer
		// value makes int.Parse throw.
		bool shoudOpenEveryTime 						= int.Parse ( aNotice["open_every_time"].ToString () ) > 0;
		if(forceOpen || shoudOpenEveryTime || DateTime.Now > getNoticePopupNextOpenTimer(event_id))
		{
			// Invitation-event notices are skipped here. openInvitationEvent shows them through
			// its own panel, and both paths share the same snooze key.
			if(!GameUtil.isInvitationEvent(aNotice))
			{
				// The snooze is written before the popup is shown. A notice closed by quitting
				// mid-display still stays hidden for 24 hours.
				setNoticePopupNextOpenTimer(event_id);
				if(isNoticeTypeTextNotice(aNotice))
				{
					UIMCSTextNoticeMessageBox box	= (Instantiate( Resources.Load("UI/panel text notice") ) as GameObject).GetComponent<UIMCSTextNoticeMessageBox>();
					
					string btnPositiveTitle 		= string.Empty;
					string btnNegativeTitle 		= TextManager.GetText("CLOSE");
					Hashtable link 					= aNotice["link"] as Hashtable;
					// When the link defines a button title, the dialog shows only that positive
					// button and hides the Close button.
					if ( link != null && link["btn_title"] != null && !link["btn_title"].Equals(string.Empty))
					{
						btnPositiveTitle 			= link["btn_title"].ToString();
						btnNegativeTitle			= string.Empty;
					}
					box.setContent(aNotice);
					
					box.setText(aNotice["title"] as string, aNotice["text"] as string, btnPositiveTitle, btnNegativeTitle);
					yield return StartCoroutine( box.show() );
					UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT result = box.dialogResult;
					// Result and link are read before or right after close. The link is handled
					// only after the info popup is closed, so the next panel does not open under
					// it.
					box.close();
					
					GameProgressManager.GetInstance().setReadNotice ( aNotice["id"].ToString() );
					
					
					// 정보 팹업을 닫고 나서 처리함
					bool shouldHandlePositiveLink 	= false;
					string positiveLink 			= string.Empty;
					print ("result"+result);
					if(result == UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT.link)
					{
						shouldHandlePositiveLink 	= true;
						positiveLink 				= box.positiveLink;
					}
					
					if(shouldHandlePositiveLink)
					{
						yield return StartCoroutine( handlePopupPositiveLink( positiveLink, aNotice["click_code"] as string ) );
					}
					
					
				}
				else
				{
					string url 						= aNotice["url"] as string;
					if(url != null)
					{
						NoticePanelController box	= (Instantiate( Resources.Load("UI/panel webview notice") ) as GameObject).GetComponent<NoticePanelController>();
						box.setContent(aNotice);
						box.setWebViewPageURL( aNotice["url"] as string );
						box.setText(string.Empty, string.Empty, string.Empty, TextManager.GetText("CLOSE") );
						yield return StartCoroutine( box.show() );
						GameProgressManager.GetInstance().setReadNotice ( aNotice["id"].ToString() );
						
						
						bool shouldHandlePositiveLink = false;
						string positiveLink = string.Empty;
						UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT result = box.dialogResult;
						box.close();

						if(result == UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT.link)
						{
							shouldHandlePositiveLink = true;
							positiveLink = box.positiveLink;
						}
						
						if(shouldHandlePositiveLink)
						{
							yield return StartCoroutine( handlePopupPositiveLink( positiveLink, aNotice["click_code"] as string ) );
						}
						
					}
				}
			}
		}
	}
	
	private bool isNoticeTypeTextNotice(Hashtable aNotice)
	{
		// A non-empty url always wins, so the notice goes to the webview. Otherwise non-empty text
		// makes it a text notice. A notice with neither is not shown at all by openNoticeWindow.
		if( (aNotice["url"] is string) && !(aNotice["url"] as string).Equals(string.Empty))
		{
			return false;
		}
		
		if( (aNotice["text"] is string) && ( !(aNotice["text"] as string).Equals(string.Empty)) )
		{
			return true;
		}
		return false;
	}
	
	IEnumerator handlePopupPositiveLink(string link, string click_code)
	{
		if(link.StartsWith("gs://"))
		{
			if(link.Equals("gs://invite"))
			{
				yield return StartCoroutine( onClickInvite() );
			}
			else if(link.Equals("gs://shop_fighter"))
			{
				yield return null;
			}
			else if(link.Equals("gs://shop_pet"))
			{
				yield return null;
			}
			else if(link.Equals("gs://shop_character"))
			{
				yield return null;
			}
			else if(link.Equals("gs://machineshop"))
			{
				yield return null;
			}
		}
		else if(link.StartsWith("click://"))
		{
			string 										url = link.Replace("click://", "http://").Replace("__UID__",KakaoManager.instance.localuser["user_id"].ToString() ).Replace("__C_VER__",OS_ClientVersion.instance.ClientVersion + BRANELORServerUtil.instance.get_api_tail() ).Replace("__D_VER__",RemoteLevelLoadManager.instance.dataVer).Replace("__NICKNAME__",WWW.EscapeURL( KakaoManager.instance.localuser["nickname"].ToString()) ).Replace("__MODEL__",WWW.EscapeURL( SystemInfo.deviceModel)).Replace("__LANG__",BRANELORSysUtil.getISOSysLang());
			MCSWWW www 									= new MCSWWW( url );
			KKHomeTools.setLoading(true);
			yield return StartCoroutine( BRANELORServerUtil.instance.coRequestWWW ( www ) );
			if(www.wwwStatus == MCSWWW.WWW_STATUS.ok)
			{
				
			}
			KKHomeTools.setLoading(false);
		}
		else if(link.StartsWith("http://") || link.StartsWith("https://"))
		{
			print("open url:"+link);
			Application.OpenURL(link);
			yield return null;
		}
		
		// The click code is reported after any link action, for every link scheme, including
		// unrecognised ones. Null and empty codes both skip the report.
		if ( click_code != null )
		{
			if ( click_code != string.Empty )
			{
				string url 							= BRANELORServerUtil.instance.getURL_click(click_code);
				MCSWWW www 							= new MCSWWW( url );
				KKHomeTools.setLoading(true);
				yield return StartCoroutine( BRANELORServerUtil.instance.coRequestWWW ( www ) );
				if(www.wwwStatus == MCSWWW.WWW_STATUS.ok)
				{
					print 							("click sent:"+click_code);
				}
				KKHomeTools.setLoading(false);
			}
		}
		
	}
	
	public void setNoticePopupNextOpenTimer(string event_id)
	{
		// Snoozes a notice for 86400 seconds, which is 24 hours from now on the device clock. The
		// time is stored as DateTime.ToBinary in PlayerPrefs, one key per event id.
		DateTime nextShow 								= DateTime.Now.AddSeconds( 86400d );
		PlayerPrefs.SetString("INVITATIONEVENT_NEXT_OPEN_TIME_"+event_id, nextShow.ToBinary().ToString());
		PlayerPrefs.Save();
	}
	
	public DateTime getNoticePopupNextOpenTimer(string event_id)
	{
		// With no stored time this returns DateTime.MinValue, so DateTime.Now is always later and
		// a notice seen for the first time opens. A stored value that is not an integer makes
		// Convert.ToInt64 throw.
		if ( !PlayerPrefs.GetString("INVITATIONEVENT_NEXT_OPEN_TIME_"+ event_id, string.Empty).Equals(string.Empty) )
		{
			long temp									= System.Convert.ToInt64(  PlayerPrefs.GetString("INVITATIONEVENT_NEXT_OPEN_TIME_"+event_id ) );
			return DateTime.FromBinary(temp);
		}
		else
		{
			return DateTime.MinValue;
		}
	}
	
	private bool isNewRoundHasStarted()
	{
		int lastKnowRound 								= GameStatManager.getLocalTournamentSeq();
		int currentRound 								= BRANELORSysUtil.toInt(   GameProgressManager.GetInstance().Round );

				
		return currentRound > lastKnowRound;

	}
	
	
	
	public IEnumerator processNotFoundMyRecord()
	{
		// Allows at most 3 retries per component lifetime. The counter is never reset, so further
		// misses do nothing.
		if(loadLeaderBoardRetryCnt < 3)
		{
			BRANELORSysUtil.p("NO MY RECORD was found - sync start" );
			BRANELORSysUtil.p("NO MY RECORD was found - sync done" );
			BRANELOREventNotifierBinding.branelorNofityEvent(TextManager.GetText("SCORE_SYNCED_TITLE"), TextManager.GetText("SCORE_SYNCED_BODY"), "en-fb.png", 2f);
			StartCoroutine(coLoadLeaderBoard(false) );
			loadLeaderBoardRetryCnt++;
		}
		yield return null;
	}
	
	public void onHeartGiftDidLoad(ArrayList gifts)
	{
		if( gifts == null ||  gifts.Count == 0)
		{
			HeartArrivedBoxControl.instance.resetBadgeCount();
			loadLeaderBoard();
		}
		else
		{
			showHeartGiftList(gifts);
		}
	}
	
	public void onHeartGiftListDidClose()
	{
		loadLeaderBoard();
	}
	
	
	
	private IEnumerator doInfoNewTournamentStart(int tournamentSeq )
	{
		// Keyed per tournament sequence, so the last-week panel shows at most once for each round.
		// The flag is set only after the panel closes.
		if(PlayerPrefs.GetInt("DF_NEW_TOURNAMENT_ALARM_DONE_"+tournamentSeq, 0) == 0)
		{
			yield return StartCoroutine( showLastweekRanking() );
			
			PlayerPrefs.SetInt("DF_NEW_TOURNAMENT_ALARM_DONE_"+tournamentSeq, 1);
			PlayerPrefs.Save();
		}
	}
	
	
	private IEnumerator openInfoNewTournamentHasStarted()
	{
		yield return StartCoroutine( coAlert(TextManager.GetText("NEW_TOURNAMENT_STARTED_TITLE"), TextManager.GetText("NEW_TOURNAMENT_STARTED_BODY")) );
	}
	
	public void loadInvite()
	{
		StopCoroutine("coLoadInvite");
		StartCoroutine("coLoadInvite");
	}

	
	IEnumerator coLoadInvite()
	{
		yield return null;
	}
	
	
	
	
	public void loadAsk()
	{
		
	}
	
	public IEnumerator displyDetailRanking(BRANELORSocialUser ku)
	{
		yield return null;
	}
	
	

	public IEnumerator processNoEntry(bool isError)
	{
		yield return null;
		
	}

	public void onFBFriendLists( string error, object result )
	{
		if ( error != null || result == null )
		{
			return;
		}
		
		
		ArrayList flist = (ArrayList)(result as Hashtable)["data"];

		int cnt    		= 0;
		
		foreach(Hashtable aFriend in flist)
		{
			string fid  			= (string)aFriend["id"];
			// Names from the first page are passed through encodeUnicodeString, but names from
			// later pages are stored raw.
			string name 			= BRANELORSysUtil.encodeUnicodeString((string)aFriend["name"]);
			// Remove then Add, because Hashtable.Add throws on an existing key. A friend's newer
			// name replaces the old one.
			if(FBFriendsNamesArrayList.ContainsKey(fid))
			{
				FBFriendsNamesArrayList.Remove(fid);
			}
			FBFriendsNamesArrayList.Add(fid, name);
			cnt++;
		}


		Hashtable paging 		= (result as Hashtable)["paging"] as Hashtable;
		string next 			= paging["next"] as string;
		// Keeps paging while a next link exists and the page was not empty. The cache is saved
		// once, when paging ends or a page request fails. A missing paging object throws.
		if( next != null && flist.Count > 0 )
		{
			StartCoroutine( retrieveFBFirendsListNextPage(next) );
		}
		else
		{
			saveFBFriendsListToCache();
		}
	}
	
	public IEnumerator retrieveFBFirendsListNextPage(string url)
	{
		WWW www 				=  new WWW(url);
		yield return www;
		if(www.error != null)
		{
			yield return 0;
			saveFBFriendsListToCache();
		}
		else
		{
			Hashtable result 						= (Hashtable)DorroRix.MiniJSON.jsonDecode ( www.text );
			ArrayList flist 						= (ArrayList)result["data"];
			int cnt    								= 0;
			
			foreach(Hashtable aFriend in flist)
			{
				string fid  		= (string)aFriend["id"];
				string name 		= (string)aFriend["name"];
				if(FBFriendsNamesArrayList.ContainsKey(fid))
				{
					FBFriendsNamesArrayList.Remove(fid);
				}
				FBFriendsNamesArrayList.Add(fid, name);
				cnt++;
			}
			Hashtable paging = result["paging"] as Hashtable;
			string next 	= paging["next"] as string;
			if( next != null && flist.Count > 0 )
			{
				StartCoroutine( retrieveFBFirendsListNextPage(next) );
			}
			else
			{
				saveFBFriendsListToCache();
			}
		}
		
	}

	private void saveFBFriendsListToCache()
	{
		string encoded				 							= DorroRix.MiniJSON.jsonEncode (FBFriendsNamesArrayList);
		PlayerPrefs.SetString(kFBListNamesCacheKey, encoded );
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Falls back to "/sdcard" when docFolder is unset, and creates the fbcache folder under it
	/// only when that folder is missing.
	/// </summary>
	static private void CreatePrivateCacheDirectory()
	{
		if ( docFolder == null )
		{
			docFolder 							= "/sdcard";
		}
		
		if (Directory.Exists(docFolder +"/"+cfoldernm+"/")) return;
		
		DirectoryInfo tempDi 					= new DirectoryInfo(docFolder);
		
		tempDi.CreateSubdirectory( cfoldernm );
	}

	/// <summary>
	/// Returns the cache path with a trailing slash, so callers append fbNameFileNm or fbImgFileNm
	/// directly. For example, "&lt;docFolder&gt;/fbcache/pf_&lt;fbid&gt;.png".
	/// </summary>
	public static string getFBCacheDir()
	{
		if ( docFolder == null )
		{
			setupDocFolder();
		}
		
		if (!Directory.Exists(docFolder+"/"+cfoldernm+"/"))
		{
			CreatePrivateCacheDirectory();
		}
		return docFolder+"/"+cfoldernm+"/";
	}
	
	public static string fbNameFileNm(string fbid, string color)
	{
		return "nm_"+fbid+"_"+color+".png";
	}
	
	public static string fbImgFileNm(string fbid)
	{
		return "pf_"+fbid+".png";
	}
	
	private void testSaveFBListToCache()
	{
		string listOfNamesInJson 					= 
			"{\"100000000000001\":\"Sample Friend\", " +
			"\"100000000000002\":\"Sample Friend\", " +
			"\"100000000000003\":\"Test Player\"}";

		PlayerPrefs.SetString(kFBListNamesCacheKey, listOfNamesInJson );
		PlayerPrefs.Save();
	}
	
	public void onRankingView(string fidu, string fnmu)
	{
	}
	
	public void postFB_new_tournament(string tournament_seq )
	{
	}
	
	public void postFB_levelup()
	{
		
	}
	
	

	
	public void postFB_WonLastWeek(int place)
	{
	}
	
	private void onInvite()
	{

	}

	
	public void onNavBackPanel()
	{
		showPanel(uiPanelRanking, true, true);
		// Loads the leaderboard only when none is held yet.
		if (leaderboards == null) loadLeaderBoard();
	}
	

	
	
	private bool isInvitable()
	{
		return KakaoManager.instance.all_friends.Count>0;
	}
	
	public void onMenuStripInvite()
	{
		if (isInvitable())
		{
			StartCoroutine( onClickInvite() );
		}
		else
		{
			alert(TextManager.GetText("NO_FRIEND_TITLE"), TextManager.GetText("NO_FRIEND_BODY"));
		}
	}
	
	
	public void onMenuStripMessage()
	{
		// Forced to true, so the inbox always opens and the no-mail toast branch never runs.
		bool forceEnableMail 	= true;
		if(forceEnableMail || RemoteLevelLoadManager.instance.Mailbox.Count > 0)
		{
			StartCoroutine( onClickMessage() );
			// The new-mail badge is cleared as soon as the inbox starts opening, before the
			// mailbox refresh finishes.
			MessageCountControl.instance.setNewMail(false);
		}
		else
		{
			toast 				( TextManager.GetText("NO_MAIL_TITLE"), TextManager.GetText("NO_MAIL_BODY") );
		}
	}
	
	public void onMenuStripFreeBill()
	{

	}
	
	public void onMenuStripBuyNewCommander()
	{
		StartCoroutine( coOnClickBuyNewCommander() );
	}
	
	
	private IEnumerator coOnClickBuyNewCommander()
	{
		UIMCSMessageBox win 						= BRANELORSysUtil.createUI<UIMCSMessageBox>("panel gacha commander");
		yield return StartCoroutine( win.show() );
		
		win.close();
	}
	
	public IEnumerator onMenuStripVSBattleLog()
	{
		VSBattleLogPopupPanelController win 		= BRANELORSysUtil.createUI<VSBattleLogPopupPanelController>("panel vs battle log popup");
		yield return StartCoroutine( win.show() );
		win.close();
	}
	
	public IEnumerator onMenuStripAlly()
	{
		
		VSBattleLogPopupPanelController win 		= BRANELORSysUtil.createUI<VSBattleLogPopupPanelController>("panel ally popup");
		yield return StartCoroutine(win.show());
		win.close();
	}

#region menu strip onClick

	public void onMenuStripSettings()
	{
		StartCoroutine( onClickSettings() );
	}
	
	IEnumerator  onClickSkillShop()
	{
		UIMCSMessageBox skillShpWin 					= (Instantiate( Resources.Load("UI/panel upgrade shop") ) as GameObject).GetComponent<UIMCSMessageBox>();
		yield return StartCoroutine( skillShpWin.show() );
		skillShpWin.close();
	}
	
	IEnumerator onClickInstructorShop()
	{
		UIMCSMessageBox instructorShpWin 				= BRANELORSysUtil.createUI<UIMCSMessageBox>("panel shop instructor");
		yield return StartCoroutine( instructorShpWin.show() );
		instructorShpWin.close();
	}

	IEnumerator onClickCrossshock()
	{
		UIMCSMessageBox crossshockWin 					= BRANELORSysUtil.createUI<UIMCSMessageBox>("panel crossshock");
		yield return StartCoroutine( crossshockWin.show() );
		crossshockWin.close();
	}
	
	public void openPvp()
	{
		StartCoroutine( onClickPvpPanelOpen() );
	}

	public IEnumerator onClickPvpPanelOpen()
	{
		
		UIMCSMessageBox propWin 			= BRANELORSysUtil.createUI<UIMCSMessageBox>("panel vs battle");
		yield return StartCoroutine( propWin.show() );
		propWin.close();
	}
	
	public IEnumerator onClickPvpRanking()
	{
		UIMCSMessageBox propWin 						= BRANELORSysUtil.createUI<UIMCSMessageBox>("panel 1v1 ranking");
		yield return StartCoroutine( propWin.show() );
		propWin.close();
	}


	public void openSurvival()
	{
		StartCoroutine( onClickSurvivalPanelOpen() );
	}

	IEnumerator onClickSurvivalPanelOpen()
	{
		UIMCSMessageBox propWin 						= BRANELORSysUtil.createUI<UIMCSMessageBox>("panel survival start");
		yield return StartCoroutine( propWin.show() );
		propWin.close();
	}

	IEnumerator onClickRunPanelOpen()
	{
		UIMCSMessageBox propWin 						= BRANELORSysUtil.createUI<UIMCSMessageBox>("panel run start");
		yield return StartCoroutine( propWin.show() );
		propWin.close();
	}


	public void onPlayerPropWindow_units()
	{
		StartCoroutine( onClickPlayerPropWindow(GameProgressManager.PLAYER_PROP.units) );
	}

	public void onPlayerPropWindow_chars()
	{
		StartCoroutine( onClickPlayerPropWindow(GameProgressManager.PLAYER_PROP.chars) );
	}
	
	private void onPlayerPropWindow_balls()
	{
		
	}
	
	private void onPlayerPropWindow_sticks()
	{
	}
	
	public void prepareGameRestart()
	{
	}
	

	
	private void onClickLowOpHelp()
	{
		alert(TextManager.GetText("LOWOP_HELP_TITLE"), TextManager.GetText("LOWOP_HELP_BODY"));
	}
	
	private void onClickEasyControlHelp()
	{
		alert(TextManager.GetText("EASYCONTROL_HELP_TITLE"), TextManager.GetText("EASYCONTROL_HELP_BODY"));
	}
	
	private 	IEnumerator onClickContactCS()
	{
		UIMCSMessageBox box  =  KKHomeTools.createMsgBox( TextManager.GetText("CONFIRM_CONTACT_CS_TITLE"),
		                                                TextManager.GetText("CONFIRM_CONTACT_CS_BODY"),
		                                                TextManager.GetText("YES"),
		                                                TextManager.GetText("NO") );
		yield return StartCoroutine( box.show() );
						
		UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT result = box.dialogResult;
		box.close();
		
		if(result == UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT.button_1)
		{
			EtceteraAndroid.showEmailComposer ( AppConfig.ContactCSEmail, 
			                                   TextManager.GetText("CONTACT_CS_MAIL_TITLE").Replace("##USER_ID##",KakaoManager.instance.localuser["user_id"].ToString()), 
			                                   TextManager.GetText("CONTACT_CS_MAIL_BODY").Replace("##USER_ID##",KakaoManager.instance.localuser["user_id"].ToString()).Replace("\n","<BR>"), 
			                                   true );
		}						
	}

	
	#endregion
	
	public void OnPurchaseQtyToggle(bool on)
	{
		if(on)
		{
			// The toggle switches the purchase quantity between 10 and 1, then refreshes the
			// displayed contents.
			KKHomeManager.instance.setPurchaseQty(10);
		}
		else
		{
			KKHomeManager.instance.setPurchaseQty(1);
		}
		KKHomeManager.instance.onNeedUpdateContents();
	}

	
}	// THE END
