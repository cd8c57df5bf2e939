/*
 * Fills and drives one row of a battle ranking list. load copies a social user record into labels,
 * medal, background tint and the message and gift controls, while Start, run once by Unity, picks
 * what the row shows: special invite or square content, a cut line, or the normal contents, kept
 * hidden for a null cell. The gift checkbox mirrors a per-user cooldown time that load restores
 * and a successful send rewrites. Update re-syncs the box to that time, coSendTicket handles a
 * click through confirm dialog, server request and countdown, and selection is forwarded to the
 * shared manager with cellIndex.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Cell_BattleRankingRun : UIMCSCell
{
	public UI_RankingCategoryTab.RANKING_CATEGORY rankingCategory;

	public KKNameImgLoader nameImageLoader;

	public KKProfileImgLoader photoLoader;

	public UILabel lbl_score;
	
	public UILabel lbl_level;
	
	public UILabel lbl_position;

	public UISprite sprite_medal;

	public UISprite bg;

	public Color myRecordColor;

	public UILabel lblName;

	int _charIndex =0 ;

	int _stickIndex = 0;

	int _ballIndex =0;
	
	public bool _mine=false;
	
	public UISprite cell_bg_selected;
	
	public int cellIndex ;

	public UIDragScrollView panelBG;

	public UIDragScrollView panelContents;
	
	bool isNullCell = false;

	/// <summary>
	/// _bgDefaultColor holds bg.color as it was at the first load, so a reloaded row that had the
	/// player's tint returns to the real default instead of keeping the tint.
	/// </summary>
	bool _bgColorSaved = false;

	Color _bgDefaultColor;

	public bool allowTicket = false;
	
	public UIToggle cbSend;
	
	public System.DateTime nextGiftTime;
	
	public UILabel lblNextTime;
	
	float checkInterval = 2.0f;
	
	/// <summary>
	/// Starting at infinity makes the first Update sync the checkbox at once; after that it syncs
	/// once elapsed exceeds checkInterval, about every two seconds.
	/// </summary>
	float elapsed = float.PositiveInfinity;

	public Cell_BattleRanking.SPECIAL_CELL_MODE special_cell_mode {set;get;}

	public UICellSpecialMode specialCell;

	public GameObject cutLine;

	public UIDragScrollView panelMessageOnOnly;

	public UIDragScrollView panelMessageOffOnly;

	public UIDragScrollView panelMeOnly;

	public OS_UICommanderIcon commanderIcon;

	public UILabel lblKillCnt;

	public UILabel lblDistance;
	
	/// <summary>
	/// special_cell_mode and isNullCell are read only here, once, so both need their values before
	/// the first frame; the special branches run only when specialCell is assigned, otherwise the
	/// row falls back to normal contents.
	/// </summary>
	public void Start()
	{
		if(specialCell != null && (special_cell_mode == Cell_BattleRanking.SPECIAL_CELL_MODE.invite || special_cell_mode == Cell_BattleRanking.SPECIAL_CELL_MODE.square) )
		{
			cutLine.SetActive(false);

			specialCell.gameObject.SetActive(true);		
			panelContents.gameObject.SetActive(false);
			specialCell.setMode(special_cell_mode);

		}
		else if(specialCell != null && special_cell_mode == Cell_BattleRanking.SPECIAL_CELL_MODE.cutline)
		{
			specialCell.gameObject.SetActive(false);		
			cutLine.SetActive(true);
			panelContents.gameObject.SetActive(false);
		}
		else
		{
			if(specialCell)
				specialCell.gameObject.SetActive(false);

			cutLine.SetActive(false);	

			if(isNullCell)
				panelContents.gameObject.SetActive(false);
			else
				panelContents.gameObject.SetActive(true);
		}


	}

	void onMenuStripMessage()
	{
		KakaoLBManager.instance.onMenuStripMessage();
	}

	/// <summary>
	/// Turns the row into an invisible spacer: contents hidden, background kept active but each
	/// child widget fully transparent, and button message and collider disabled so the row takes no
	/// clicks. Every child of panelBG needs a UIWidget for the alpha step.
	/// </summary>
	public void setNullCell()
	{
		isNullCell = true;

		panelContents.gameObject.SetActive(false);

		panelBG.gameObject.SetActive(true);
		
		foreach(Transform child in panelBG.transform)
		{			
			child.GetComponent<UIWidget>().alpha = 0;
		}

		GetComponent<UIButtonMessage>().enabled = false;

		GetComponent<BoxCollider>().enabled = false;
	}

	BRANELORSocialUser socialUser;

	public override void loadPhoto()
	{
		photoLoader.load(socialUser.id, socialUser.profile_url, true);
	}

	public void load(int cellIndex, BRANELORSocialUser ku, bool refreshCache)
	{
		load(cellIndex, ku, refreshCache, false);
	}

	public void load(int cellIndex, BRANELORSocialUser ku, bool refreshCache, bool isLastweek)
	{
		// socialUser is stored first because setGiftTimer, restoreGiftTimer and loadPhoto all read
		// its id; restoreGiftTimer is called last so the cooldown matches the user just loaded.
		socialUser = ku;

		commanderIcon.setCommanderInfo(ku.commander_id, ku.commander_exp, ku.commander_special_level);

		lblKillCnt.text = string.Format("[FFFF00]{0}[-]Kills", ku.kill_cnt);

		lblDistance.text = string.Format("[FFFF00]{0}[-]m", ku.distance);
		
		_mine =	KakaoLBManager.instance.isMine(ku.id);
		
		this.cellIndex = cellIndex;
		
		// 선물보내기 정보 업데이트
		allowTicket = ku.allowMessage;
		

		lblName.text = ku.name;

		// With isLastweek the score comes from lastweek_score and the shown rank and medal come
		// from cellIndex instead of rankPosition, so a row loaded with cellIndex 4 and
		// rankPosition 9 shows 4.
		lbl_score.text = (!isLastweek) ? GameUtil.getRankingBoardScore(ku.score) : GameUtil.getRankingBoardScore(ku.lastweek_score);


		lbl_level.text = OS_Player.instance.getPlayerLevelByExp(ku.levelScore).ToString();

		lbl_position.text = (!isLastweek) ? ku.rankPosition.ToString() : cellIndex.ToString();

		GameUtil.setMedal(sprite_medal, (!isLastweek) ? ku.rankPosition : cellIndex);

		if(!_bgColorSaved)
		{
			_bgDefaultColor = bg.color;
			_bgColorSaved = true;
		}

		bg.color = _bgDefaultColor;
		
		if(_mine)
		{
			bg.color = myRecordColor;
			
			// 친구 랭킹에서 나 표시
			if(panelMeOnly)
				panelMeOnly.gameObject.SetActive(true);

			if(panelMessageOnOnly)
				panelMessageOnOnly.gameObject.SetActive(false);

			if(panelMessageOffOnly)
				panelMessageOffOnly.gameObject.SetActive(false);
		}
		else if(panelMeOnly)
		{			
			panelMeOnly.gameObject.SetActive(false);
		}
		
		// This runs after the own-row block, so the player's own row keeps both message panels
		// hidden in friends; the all category hides all three panels whatever _mine is.
		if( rankingCategory == UI_RankingCategoryTab.RANKING_CATEGORY.friends )
		{
			if(!_mine)
			{
				if(panelMessageOnOnly)
					panelMessageOnOnly.gameObject.SetActive(allowTicket);
				
				if(panelMessageOffOnly)
					panelMessageOffOnly.gameObject.SetActive(!allowTicket);
			}
		}
		else if( rankingCategory == UI_RankingCategoryTab.RANKING_CATEGORY.all )
		{
			panelMeOnly.gameObject.SetActive(false);
			panelMessageOnOnly.gameObject.SetActive(false);
			panelMessageOffOnly.gameObject.SetActive(false);
		}
		
		updateThumb();

		if(!allowTicket && cbSend!=null)
		{
			cbSend.value = false;
		}

		// The player's own row never shows the send box, and every other row shows it again, which
		// matters when a row is reused for another user.
		if(cbSend)
			cbSend.gameObject.SetActive(!_mine);

		
		if(lblNextTime)
			lblNextTime.gameObject.SetActive(false);

		restoreGiftTimer();
	}


	public void  setGiftTimer(int n)
	{
		nextGiftTime = GameUtil.setTicketTimeCounter(socialUser.id, n);
	}

	public void  restoreGiftTimer()
	{
		nextGiftTime = GameUtil.restoreTicketTimeCounter(socialUser.id);
	}
	
	/// <summary>
	/// Polls instead of reacting: the box is checked while now is before nextGiftTime and unchecked
	/// once it has passed.
	/// </summary>
	void Update()
	{
		elapsed += Time.deltaTime;
		
		if(cbSend != null && elapsed > checkInterval)
		{
			if(System.DateTime.Now > nextGiftTime)
			{
				cbSend.Set(false, false);
			}
			else
			{
				cbSend.Set(true, false);
			}

			elapsed = 0;
		}
		
	}
	
	void updateThumb()
	{
	}
	
	void onRankingCellSelect()
	{
		if (special_cell_mode == Cell_BattleRanking.SPECIAL_CELL_MODE.invite)
		{
			KakaoLBManager.instance.onMenuStripInvite();
		}
		else if(special_cell_mode == Cell_BattleRanking.SPECIAL_CELL_MODE.square )
		{
			KakaoLBManager.instance.onMenuStripFreeBill();
		}
		else
		{
			KakaoLBManager.instance.onRankingCellSelected(cellIndex);	
		}
	}

	void highlightCell(bool on)
	{
		cell_bg_selected.gameObject.SetActive(on);		
		
		if(on)
		{
			KakaoLBManager.instance.onRankingCellSelected(cellIndex);
		}
	}
	
	void unselectAllCells()
	{
		
		// BroadcastMessage reaches every component on the parent and its descendants, so each
		// sibling row, this one included, gets highlightCell(false).
		Transform scrapsDepot = transform.parent;
		scrapsDepot.BroadcastMessage("highlightCell", false);
	}
	
	void onContentsUpdated()
	{
		needUpdateThumb();
	}
	void needUpdateThumb()
	{
		if(_mine)
			updateThumb();
	}
	
	public void onClickSendTicket()
	{
		StartCoroutine(coSendTicket(UIToggle.current.value));
	}

	IEnumerator coSendTicket(bool active)
	{
		// The toggle also reports its starting (unchecked) state as the list fills: an uncheck asks for
		// something only while the box is held checked for a cooldown.
		if (!active && System.DateTime.Now > nextGiftTime)
			yield break;
		// For users who refuse messages the box is forced back to checked and a toast explains
		// why; no request is made.
		if(!allowTicket)
		{
			cbSend.value = true;
			KakaoLBManager.instance.toast(TextManager.GetText("TICKET_SEND_NOT_ALLOWED_TITLE"), TextManager.GetText("TICKET_SEND_NOT_ALLOWED_BODY"));
		}
		else
		{
			bool canSend = (System.DateTime.Now > nextGiftTime);
			
			if(canSend)
			{
				
				string to_name = KakaoManager.instance.getKKNameById(socialUser.id);
				UIMCSMessageBox box = KKHomeTools.createMsgBox(
					TextManager.GetText("SEND_TICKET_CONFIRM_TITLE"),
					TextManager.GetText("SEND_TICKET_CONFIRM_BODY").Replace("#RECEIVER#", to_name),
					TextManager.GetText("YES"),
					TextManager.GetText("NO"));
				
				yield return StartCoroutine(box.show());	
				
				UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT result = box.dialogResult;
				
				box.close();
				
				if(result == UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT.YES)
				{					
					MCSWWW www = new MCSWWW(BRANELORServerUtil.instance.getURL_send_ticket(socialUser.id));
					
					KKHomeTools.setLoading(true);
					yield return StartCoroutine(BRANELORServerUtil.instance.coRequestWWW(www));

					bool test_send_force = false;

					if(test_send_force)
					{
						print("force send :" + socialUser.id);
						KakaoLBManager.instance.sendTicketMsg(socialUser.id);	
					}

					// Only an ok status notifies the manager and resets the cooldown:
					// limited_until is a Unix timestamp, and its distance from now, cut to whole
					// seconds, is stored, so a stamp 3600.7 seconds ahead gives secondsToNextGift
					// 3600.
					if(www.wwwStatus == MCSWWW.WWW_STATUS.ok)
					{
						KakaoLBManager.instance.sendTicketMsg(socialUser.id);												
						
						Hashtable retHash = (Hashtable)DorroRix.MiniJSON.jsonDecode(www.www.text);
						
						double limitedUntil = double.Parse(retHash["limited_until"].ToString());


						print("limitedUntil:"+limitedUntil);
									
						System.DateTime till1 = BRANELORSysUtil.UnixTimeStampToDateTime(limitedUntil);

						System.DateTime till = till1;

						print("till:"+till);

						System.TimeSpan ts = till - System.DateTime.Now;

						int secondsToNextGift = (int)ts.TotalSeconds;
						
						print ("secondsToNextGift:"+secondsToNextGift);

						setGiftTimer(secondsToNextGift);						

						cbSend.value = true;						
						
						GameProgressManager.GetInstance().syncResult(retHash);
					}
					

					KKHomeTools.setLoading(false);

					if(BRANELORSysUtil.isEditor())
						KakaoLBManager.instance.OnSentTicket();



				}
				else
				{
					box.close();
					cbSend.value = false;
				}
				
			}
			else
			{
				// Cooldown still running: the box stays checked and is swapped for the countdown
				// label until coShowTimer ends, then swapped back.
				cbSend.value = true;

				cbSend.gameObject.SetActive(false);

				lblNextTime.gameObject.SetActive(true);
				
				yield return StartCoroutine("coShowTimer");

				lblNextTime.gameObject.SetActive(false);

				cbSend.gameObject.SetActive(true);
			}
		}
		
	}

	/// <summary>
	/// Builds hh:mm:ss from the TimeSpan parts, so 90 seconds left shows 00:01:30 and whole days
	/// are left out. Returns true once nextGiftTime has been reached, which ends coShowTimer early.
	/// </summary>
	public bool updateGiftTimer()
	{
		System.TimeSpan ts = nextGiftTime - System.DateTime.Now;
		
		print("ts:"+ ts);

		lblNextTime.text = ts.Hours.ToString("00")+":"+ ts.Minutes.ToString("00")+":"+ts.Seconds.ToString("00") ;
		
		if(ts.TotalSeconds<=0)
		{
			return true;
		}

		return false;

	}

	/// <summary>
	/// Refreshes the label at most five times, one second apart, and stops as soon as the cooldown
	/// ends, so the countdown stays on screen for about five seconds at most.
	/// </summary>
	public IEnumerator coShowTimer()
	{
		if(updateGiftTimer()) yield break;
		
		yield return new WaitForSeconds(1);

		if(updateGiftTimer()) yield break;
		
		yield return new WaitForSeconds(1);
		
		if(updateGiftTimer()) yield break;
		
		yield return new WaitForSeconds(1);
		
		if(updateGiftTimer()) yield break;
		
		yield return new WaitForSeconds(1);
		
		if(updateGiftTimer()) yield break;
		
		yield return new WaitForSeconds(1);
	}

}
