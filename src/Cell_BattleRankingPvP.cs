/*
 * Drives one row of the battle-point ranking, the counterpart of Cell_BattleRanking that shows
 * battle points and a win count instead of the score and clear rank. load fills the row from a
 * BRANELORSocialUser, and Start then shows the special, cut-line or normal layout chosen by
 * special_cell_mode. The send-ticket toggle and its cooldown in nextGiftTime work through load,
 * Update, coSendTicket and coShowTimer. special_cell_mode and setNullCell must be applied before
 * Start, and load before loadPhoto or any ticket call, since those read socialUser.
 */
using UnityEngine;
using System.Collections;
using System;

public class Cell_BattleRankingPvp : UIMCSCell
{
    public UI_RankingCategoryTab.RANKING_CATEGORY rankingCategory;

    public KKNameImgLoader nameImageLoader;
	public KKProfileImgLoader photoLoader;
	

	
	public UILabel lbl_score;

    public UILabel lbl_level;
	public UILabel lbl_position;
	public UISprite sprite_medal;

    public UISprite bg;
    /// <summary>
    /// Background colour that load gives to the viewer's own row.
    /// </summary>
    public Color myRecordColor;

    public UILabel lblName;
    int _charIndex = 0;
    int _stickIndex = 0;
    int _ballIndex = 0;


    public bool _mine;


    public UISprite cell_bg_selected;



    /// <summary>
    /// Row position, reported on selection and shown as the rank for last-week lists.
    /// </summary>
    public int cellIndex;

    public UIDragScrollView panelBG;
    public UIDragScrollView panelContents;
    public bool allowTicket;
    public UIToggle cbSend;
    /// <summary>
    /// Time after which a ticket can be sent to this user again; Update and coSendTicket compare it
    /// with DateTime.Now.
    /// </summary>
    public DateTime nextGiftTime;
    public UILabel lblNextTime;

    /// <summary>
    /// Uses Cell_BattleRanking's enum and defaults to normal unless it is set before Start.
    /// </summary>
    public Cell_BattleRanking.SPECIAL_CELL_MODE special_cell_mode
    {
        set;
        get;
    }

    public UICellSpecialMode specialCell;
    public GameObject cutLine;
    public UIDragScrollView panelMessageOnOnly;
    public UIDragScrollView panelMessageOffOnly;
    public UIDragScrollView panelMeOnly; //본인 선택 사각형

    public OS_UICommanderIcon commanderIcon;

    public UILabel lblWinlCnt;      // 승률

    BRANELORSocialUser socialUser;

    /// <summary>
    /// The special layouts need specialCell: invite and square hide the contents and return early,
    /// cutline shows only cutLine, and without specialCell every mode gets the normal layout.
    /// </summary>
    public void Start() 
    {
        if(specialCell != null )
        {
            if (special_cell_mode == Cell_BattleRanking.SPECIAL_CELL_MODE.invite || special_cell_mode == Cell_BattleRanking.SPECIAL_CELL_MODE.square)
            {
                cutLine.SetActive(false);
                specialCell.gameObject.SetActive(true);
                panelContents.gameObject.SetActive(false);
                specialCell.setMode(special_cell_mode);
                return;
            }
			
		}
		if (specialCell != null && special_cell_mode == Cell_BattleRanking.SPECIAL_CELL_MODE.cutline)
		{
			specialCell.gameObject.SetActive(false);
			cutLine.SetActive(true);
			panelContents.gameObject.SetActive(false);
        }
        else
        {
            if (specialCell)
            {
                specialCell.gameObject.SetActive(false);
            }
            cutLine.SetActive(false);

            // A placeholder made by setNullCell before Start stays empty here.
            if (isNullCell)
            {
                panelContents.gameObject.SetActive(false);
            }
            else
            {
                panelContents.gameObject.SetActive(true);                
            }
        }
        
    }

    void onMenuStripMessage()
    {
        KakaoLBManager.instance.onMenuStripMessage();
    }

    bool isNullCell = false;

    /// <summary>
    /// Makes an invisible, untappable placeholder. Each direct child of panelBG, which must carry a
    /// UIWidget, gets alpha 0, and the button message and collider are disabled while the row keeps
    /// its slot.
    /// </summary>
    public void setNullCell()
    {
        isNullCell = true;
        panelContents.gameObject.SetActive(false);
        panelBG.gameObject.SetActive(true);
        foreach (Transform n in panelBG.transform)
        {
            n.GetComponent<UIWidget>().alpha = 0;
        }
        GetComponent<UIButtonMessage>().enabled = false;
        GetComponent<BoxCollider>().enabled = false;
    }




    #region implemented abstract members of UIMCSCell




    /// <summary>
    /// Needs socialUser, which only load sets.
    /// </summary>
    public override void loadPhoto ()
	{
        photoLoader.load(socialUser.id, socialUser.profile_url, true);

    }
    #endregion
    public void load(int cellIndex, BRANELORSocialUser ku,bool refreshCache)
    {
        load(cellIndex, ku, refreshCache, false);
    }

    /// <summary>
    /// isLastweek changes only the shown rank and medal here, which then come from cellIndex; the
    /// score is always the current battle_point.
    /// </summary>
    public void load(int cellIndex, BRANELORSocialUser ku,bool refreshCache, bool isLastweek)
    {
        socialUser = ku;

        commanderIcon.setCommanderInfo(ku.commander_id, ku.commander_exp, ku.commander_special_level);
        // RANKING_WIN_CNT_TITLE receives total_battle_cnt as {0} and win_cnt as {1}.
        lblWinlCnt.text = string.Format(TextManager.GetText("RANKING_WIN_CNT_TITLE"), ku.total_battle_cnt, ku.win_cnt);
        // battle_point is formatted with AppConfig.kScoreFormat and followed by a P.
        lbl_score.text = string.Format("{0}P", ku.battle_point.ToString(AppConfig.kScoreFormat));

        // _mine decides the background colour, the panels and whether the send toggle is hidden.
        this._mine = KakaoLBManager.instance.isMine(ku.id);
        this.cellIndex = cellIndex;
        this.allowTicket = ku.allowMessage;
        this.lblName.text = ku.name;

        lbl_level.text = OS_Player.instance.getPlayerLevelByExp((int)ku.levelScore).ToString();
        // For example, the fifth row of a last-week list built with cellIndex 5 shows 5 and its
        // medal, whatever rankPosition holds.
        lbl_position.text = isLastweek == false ? ku.rankPosition.ToString() : cellIndex.ToString();

        GameUtil.setMedal(sprite_medal, isLastweek == false ? ku.rankPosition : cellIndex);
		

        if (_mine)
		{
			bg.color = myRecordColor;

			if (panelMeOnly)
			{
				panelMeOnly.gameObject.SetActive(true);
			}
            if (panelMessageOnOnly)
			{
				panelMessageOnOnly.gameObject.SetActive(false);
			}
			if (panelMessageOffOnly)
			{
				panelMessageOffOnly.gameObject.SetActive(false);
			}
		}
		else
		{
            if (panelMeOnly)
			{
				panelMeOnly.gameObject.SetActive(false);
			}
        }


        //티켓상태처리
        if (this.rankingCategory == UI_RankingCategoryTab.RANKING_CATEGORY.friends)
        {
            // In the friends category, another user's row shows either the message-on or the
            // message-off panel, following allowTicket.
            if (_mine == false)
            {
                if (panelMessageOnOnly)
                {
                    panelMessageOnOnly.gameObject.SetActive(allowTicket);
                }
                if (panelMessageOffOnly)
                {
                    panelMessageOffOnly.gameObject.SetActive(!allowTicket);
                }
            }
        }
        else if (this.rankingCategory == UI_RankingCategoryTab.RANKING_CATEGORY.all)
        {
            //표시안함
            panelMeOnly.gameObject.SetActive(false);
            panelMessageOnOnly.gameObject.SetActive(false);
            panelMessageOffOnly.gameObject.SetActive(false);
        }
        //티켓상태처리 끝

        //티켓보내기
        updateThumb();
        // The toggle starts unchecked for users who refuse tickets and is hidden on the own row;
        // the countdown label starts hidden.
        if (!allowTicket && cbSend!=null)
        {
            cbSend.value = false;
        }
        if (_mine && cbSend)
        {
            cbSend.gameObject.SetActive(false);
        }
        if (lblNextTime)
        {
            lblNextTime.gameObject.SetActive(false);
        }

        // Must follow the assignment of socialUser, whose id selects the stored cooldown.
        restoreGiftTimer();

    }

    /// <summary>
    /// n seconds from now, as computed by coSendTicket, becomes nextGiftTime through GameUtil under
    /// the user's id.
    /// </summary>
    public void setGiftTimer(int n)
    {
        nextGiftTime = GameUtil.setTicketTimeCounter(socialUser.id, n);
    }

    public void restoreGiftTimer()
    {
        nextGiftTime = GameUtil.restoreTicketTimeCounter(socialUser.id);
    }


    /// <summary>
    /// The infinite start makes the first Update sync the toggle immediately; later syncs happen
    /// every 2 seconds.
    /// </summary>
    float checkInterval = 2f;
    float elapsed = float.PositiveInfinity;

    /// <summary>
    /// The toggle is shown checked until DateTime.Now passes nextGiftTime and unchecked afterwards.
    /// </summary>
    void Update()
    {
        elapsed += Time.deltaTime;

        if (cbSend != null && elapsed > checkInterval)
        {
            if(DateTime.Now > nextGiftTime)
            {
                cbSend.Set(false, false);
            }
            else
            {
                cbSend.Set(true, false);
            }
            elapsed = 0f;
        }
    }





    void updateThumb()
	{
        if (_mine)
        {
        }

    }

	/// <summary>
	/// Invite and square rows open their menu actions; every other row reports its cellIndex.
	/// </summary>
	void onRankingCellSelect()
	{
        if(special_cell_mode == Cell_BattleRanking.SPECIAL_CELL_MODE.invite)
        {
            KakaoLBManager.instance.onMenuStripInvite();
        }
        else if (special_cell_mode == Cell_BattleRanking.SPECIAL_CELL_MODE.square)
        {
            KakaoLBManager.instance.onMenuStripFreeBill();
        }
        else
        {
            KakaoLBManager.instance.onRankingCellSelected(cellIndex);
        }
    }

	/// <summary>
	/// The true case also reports the row as selected; unselectAllCells sends false to all
	/// siblings.
	/// </summary>
	void highlightCell(bool on)
	{
        this.cell_bg_selected.gameObject.SetActive(on);
        if(on )
            KakaoLBManager.instance.onRankingCellSelected(cellIndex);
    }
	/// <summary>
	/// The broadcast goes to the parent and every child under it, clearing the highlight on each
	/// cell.
	/// </summary>
	void unselectAllCells()
	{
		Transform p = this.transform.parent;
		((Component)p).BroadcastMessage("highlightCell",false );

	}

    void onContentsUpdated() 
    {
        needUpdateThumb();
    }


    void needUpdateThumb()
    {
        if (_mine)
        {
            updateThumb();
        }
    }


    /// <summary>
    /// Reads UIToggle.current, which holds the toggle only during its callback, so this must be the
    /// send toggle's change handler.
    /// </summary>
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
        
        // Users who refuse tickets get a toast, and the box is set back to checked.
        if (allowTicket == false)
        {
            cbSend.value = true;
            KakaoLBManager.instance.toast(TextManager.GetText("TICKET_SEND_NOT_ALLOWED_TITLE"),
            TextManager.GetText("TICKET_SEND_NOT_ALLOWED_BODY"));
            yield break;
        }

        // Sending is possible only once DateTime.Now is later than nextGiftTime.
        bool canSend = DateTime.Now > nextGiftTime;

        if (canSend)
        {
            string to_name = KakaoManager.instance.getKKNameById(socialUser.id);
            // The receiver's name, looked up by id, replaces #RECEIVER# in the confirmation body.
            UIMCSMessageBox box = KKHomeTools.createMsgBox(
                TextManager.GetText("SEND_TICKET_CONFIRM_TITLE"),
                TextManager.GetText("SEND_TICKET_CONFIRM_BODY").Replace("#RECEIVER#", to_name),                                
                TextManager.GetText("YES"), TextManager.GetText("NO"));
            yield return StartCoroutine(box.show());
            UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT result = box.dialogResult;
            box.close();
            if (result == UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT.yes)
            {
                MCSWWW www = new MCSWWW(
                        BRANELORServerUtil.instance.getURL_send_ticket(socialUser.id)
                        );
                // The loading indicator covers the request and goes off afterwards even when the
                // status is not ok.
                KKHomeTools.setLoading(true);
                yield return StartCoroutine(BRANELORServerUtil.instance.coRequestWWW(www));
                bool test_send_force = false;
                
                if(test_send_force == true )
                {
                    print("force send :" + socialUser.id);
                    KakaoLBManager.instance.sendTicketMsg(socialUser.id);
                }

                if (www.wwwStatus == MCSWWW.WWW_STATUS.ok)
                {
                    KakaoLBManager.instance.sendTicketMsg(socialUser.id);
                    Hashtable re = (Hashtable)DorroRix.MiniJSON.jsonDecode(www.www.text);
                    // limited_until is a Unix timestamp, and the seconds left until it, truncated,
                    // become the cooldown. For example, a timestamp 120.9 seconds ahead stores 120
                    // seconds and checks the box.
                    double limitedUntil = double.Parse(re["limited_until"].ToString());
                    print("limitedUntil:" + limitedUntil);
                    DateTime till = BRANELORSysUtil.UnixTimeStampToDateTime(limitedUntil);
                    print("till:" + till);
                    TimeSpan ts = till - DateTime.Now;
                    int secondsToNextGift = (int)ts.TotalSeconds;
                    print("secondsToNextGift:" + secondsToNextGift);
                    setGiftTimer(secondsToNextGift);

                    cbSend.value = true;

                    GameProgressManager.GetInstance().syncResult(re);
                }
                KKHomeTools.setLoading(false);
                if (BRANELORSysUtil.isEditor())
                {
                    KakaoLBManager.instance.OnSentTicket();
                }
            }
            else
            {
                box.close();
                cbSend.value = false;
            }
            
            
        }
        else
        {
            // During a cooldown the toggle is hidden and the countdown label is shown until
            // coShowTimer returns.
            cbSend.value = true;
            cbSend.gameObject.SetActive(false);
            lblNextTime.gameObject.SetActive(true);

            yield return StartCoroutine("coShowTimer");
            lblNextTime.gameObject.SetActive(false);
            cbSend.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Formats the remaining time as hh:mm:ss without days, so 26 hours shows 02:00:00, and returns
    /// true once no time is left.
    /// </summary>
    public bool updateGiftTimer()
    {
        TimeSpan ts = nextGiftTime - DateTime.Now;
        print("ts:" + ts);
        lblNextTime.text =
            string.Format("{0}:{1}:{2}",
                ts.Hours.ToString("00"),
                ts.Minutes.ToString("00"),
                ts.Seconds.ToString("00")
                );
        if (ts.TotalSeconds <= 0)
            return true;
        else
            return false;
    }
    /// <summary>
    /// Updates the label immediately and then each second, up to five times, ending early at zero;
    /// one last second passes after the fifth update.
    /// </summary>
    public IEnumerator coShowTimer()
    {
        if (updateGiftTimer())
            yield break;

        yield return new WaitForSeconds(1);
        if (updateGiftTimer())
            yield break;

        yield return new WaitForSeconds(1);
        if (updateGiftTimer())
            yield break;

        yield return new WaitForSeconds(1);
        if (updateGiftTimer())
            yield break;

        yield return new WaitForSeconds(1);
        if (updateGiftTimer())
            yield break;

        yield return new WaitForSeconds(1);

        yield break;

    }



}
