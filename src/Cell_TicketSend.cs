/*
 * Drives one row of a friend list from which the player sends tickets to other players.
 * load(cellIndex) pulls the user from KakaoManager's uid-indexed tables, fills name, level and
 * commander icon, picks which message panels show, and restores that user's gift cooldown into
 * nextGiftTime. It must run before loadPhoto, setGiftTimer or a send, since these read socialUser.
 * Update keeps the send checkbox in step with that cooldown, while onClickSendTicket runs
 * coSendTicket to confirm, post the send request and store the cooldown the server returns. Clicks
 * and highlight changes are passed on to KakaoLBManager.
 */
using UnityEngine;
using System.Collections;

public class Cell_TicketSend : UIMCSCell
{
    public enum SPECIAL_CELL_MODE
    {
        normal,
        invite,
        square
    }

    /// <summary>
    /// Read in Start and onRankingCellSelect; invite and square turn the cell into a shortcut that
    /// shows specialCell instead of a friend entry, so the mode must be set before Start runs.
    /// </summary>
    public SPECIAL_CELL_MODE special_cell_mode
    {
        get;
        set;
    }
    
    public UI_RankingCategoryTab.RANKING_CATEGORY rankingCategory;
    public KKNameImgLoader nameImageLoader;
    public KKProfileImgLoader photoLoader;

    public UILabel lbl_level;
    public UISprite bg;
    public UILabel lblName;
    public bool _mine;
    public UISprite cell_bg_selected;
    public int cellIndex;
    public UIDragScrollView panelBG;
    public UIDragScrollView panelContents;

    public bool allowTicket;
    public UIToggle cbSend;
    public System.DateTime nextGiftTime;
    public UILabel lblNextTime;
    public UICellSpecialMode specialCell;
    public UIDragScrollView panelMessageOnOnly;
    public UIDragScrollView panelMessageOffOnly;
    public UIDragScrollView panelMeOnly;
    public OS_UICommanderIcon commanderIcon;
    
    /// <summary>
    /// Set only by load and null until then.
    /// </summary>
    BRANELORSocialUser socialUser;
    /// <summary>
    /// Set by setNullCell so that a later Start keeps the contents hidden instead of showing them.
    /// </summary>
    bool isNullCell = false;

	public void Start()
    {
        // Special modes only take effect when specialCell is assigned; without it the cell falls
        // through to the normal branch.
        if (specialCell != null && (special_cell_mode == SPECIAL_CELL_MODE.invite || special_cell_mode == SPECIAL_CELL_MODE.square))
        {
            specialCell.gameObject.SetActive(true);
            panelContents.gameObject.SetActive(false);
        }
        else
        {
            if(specialCell)
                specialCell.gameObject.SetActive(false);

            if (isNullCell == true)
            {
                panelContents.gameObject.SetActive(false);
            }
            else
            {
                panelContents.gameObject.SetActive(true);
            }
        }
    }

    public override void loadPhoto()
    {
        photoLoader.load(socialUser.id, socialUser.profile_url, false);
    }

    void onMenuStripMessage()
    {
        KakaoLBManager.instance.onMenuStripMessage();
    }

    /// <summary>
    /// Turns the cell into an invisible, unclickable filler: the background stays active but every
    /// direct child widget is made fully transparent, and the button and collider are switched off.
    /// Each child of panelBG needs a UIWidget for the alpha assignment to work.
    /// </summary>
    public void setNullCell()
    {
        isNullCell = true;
        panelContents.gameObject.SetActive(false);
        panelBG.gameObject.SetActive(true);

        for (int i = 0; i < panelBG.transform.childCount; ++i)
        {
            panelBG.transform.GetChild(i).GetComponent<UIWidget>().alpha = 0;
        }

        GetComponent<UIButtonMessage>().enabled = false;
        GetComponent<BoxCollider>().enabled = false;
    }

    public void load(int cellIndex)
    {
        // cellIndex indexes app_friends_uids, whose uid then keys app_friends_users, so the lookup
        // needs an entry in both.
        socialUser = KakaoManager.instance.app_friends_users [KakaoManager.instance.app_friends_uids [cellIndex]];

        commanderIcon.setCommanderInfo(socialUser.commander_id, socialUser.commander_exp, socialUser.commander_special_level);

        _mine = KakaoLBManager.instance.isMine(socialUser.id);
        this.cellIndex = cellIndex;

        allowTicket = socialUser.allowMessage;

        lblName.text = socialUser.name;
        
        lbl_level.text = OS_Player.instance.getPlayerLevelByExp(socialUser.levelScore).ToString();
        
        // The player's own row shows only panelMeOnly; other rows show exactly one of the two
        // message panels, chosen by allowTicket.
        if(_mine)
        {
            if(panelMeOnly)
            {
                panelMeOnly.gameObject.SetActive(true);
            }
            if(panelMessageOnOnly)
            {
                panelMessageOnOnly.gameObject.SetActive(false);
            }
            if(panelMessageOffOnly)
            {
                panelMessageOffOnly.gameObject.SetActive(false);
            }
        }
        
        if(!_mine)
        {
            if(panelMessageOnOnly)
            {
                panelMessageOnOnly.gameObject.SetActive(allowTicket);
            }
            if(panelMessageOffOnly)
            {
                panelMessageOffOnly.gameObject.SetActive(!allowTicket);
            }
        }
        
        updateThumb();

        // Users who refuse messages start unchecked, and the own row hides the checkbox entirely.
        if(!allowTicket && cbSend != null)
            cbSend.value = false;

        if(_mine && cbSend)
            cbSend.gameObject.SetActive(false);

        if(lblNextTime)
            lblNextTime.gameObject.SetActive(false);

        // Loads the stored cooldown for this user, so a rebuilt list still shows already-sent
        // tickets as checked.
        restoreGiftTimer();
    }

    /// <summary>
    /// n is the number of seconds until the next allowed gift; GameUtil stores it for socialUser.id
    /// and returns the resulting time.
    /// </summary>
    public void setGiftTimer(int n)
    {
        nextGiftTime = GameUtil.setTicketTimeCounter(socialUser.id, n);
    }

    public void restoreGiftTimer()
    {
        nextGiftTime = GameUtil.restoreTicketTimeCounter(socialUser.id);
    }

   
    float checkInterval = 2;
    /// <summary>
    /// Starting at infinity makes the first Update check at once instead of after two seconds.
    /// </summary>
    float elapsed = Mathf.Infinity;

    void Update()
    {
        elapsed += Time.deltaTime;
        // Every checkInterval (2) seconds the box is set to match the cooldown: checked while
        // nextGiftTime is still ahead, unchecked once it has passed.
        if (cbSend != null && elapsed > checkInterval)
        {
            if (System.DateTime.Now > nextGiftTime)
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
    }
		
    /// <summary>
    /// Click handler: special cells open the invite or free-bill menus, normal cells report their
    /// index as selected.
    /// </summary>
    void onRankingCellSelect()
    {
        // message to KakaoLBManager
        if (special_cell_mode == SPECIAL_CELL_MODE.invite)
        {
            KakaoLBManager.instance.onMenuStripInvite();
        }
        else if (special_cell_mode == SPECIAL_CELL_MODE.square)
        {
            KakaoLBManager.instance.onMenuStripFreeBill();
        }
        else
        {
            KakaoLBManager.instance.onRankingCellSelected(cellIndex);
        }
    }
    
    /// <summary>
    /// Only turning the highlight on notifies KakaoLBManager, so unselectAllCells can clear every
    /// row without triggering a selection.
    /// </summary>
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
        Transform parentTransform = transform.parent;
        // BroadcastMessage reaches every sibling cell, this one included, and their children.
        parentTransform.BroadcastMessage("highlightCell", false);
    }
    
    void onContentsUpdated()
    {
        needUpdateThumb();
    }


    /// <summary>
    /// Only the player's own row refreshes its thumbnail when contents change.
    /// </summary>
    void needUpdateThumb()
    {
        if(_mine)
            updateThumb();
    }

    public void onClickSendTicket()
    {
        // UIToggle.current is the toggle firing this callback; its new value is captured before
        // the coroutine starts.
        StartCoroutine(coSendTicket(UIToggle.current.value));
    }

    IEnumerator coSendTicket(bool active)
    {
        // The toggle also reports its starting (unchecked) state as the list fills: an uncheck asks for
        // something only while the box is held checked for a cooldown.
        if (!active && System.DateTime.Now > nextGiftTime)
            yield break;
        // The click already flipped the box, so it is set back to checked and the user is told
        // sending is not allowed.
        if(!allowTicket)
        {
            cbSend.value = true;
            KakaoLBManager.instance.toast(TextManager.GetText("TICKET_SEND_NOT_ALLOWED_TITLE"), TextManager.GetText("TICKET_SEND_NOT_ALLOWED_BODY"));
        }
        else
        {
            bool canSend = System.DateTime.Now > nextGiftTime;
            if (canSend == true)
            {
                string to_name = KakaoManager.instance.getKKNameById(socialUser.id);
                UIMCSMessageBox box = KKHomeTools.createMsgBox(TextManager.GetText("SEND_TICKET_CONFIRM_TITLE"),
                                                         TextManager.GetText("SEND_TICKET_CONFIRM_BODY").Replace("#RECEIVER#", to_name),
                                                         TextManager.GetText("YES"),
                                                         TextManager.GetText("NO"));
                yield return StartCoroutine(box.show());
                UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT b = box.dialogResult;
                box.close();
                if ((b == UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT.positive))
                {
                    // If the request fails, the box stays as the click left it and only the
                    // loading indicator is cleared.
                    MCSWWW www = new MCSWWW(BRANELORServerUtil.instance.getURL_send_ticket(socialUser.id));
                    
                    KKHomeTools.setLoading(true);
                    yield return StartCoroutine(BRANELORServerUtil.instance.coRequestWWW(www));

                    if ((www.wwwStatus == MCSWWW.WWW_STATUS.ok))
                    {
                        KakaoLBManager.instance.sendTicketMsg(socialUser.id);

                        System.Collections.Hashtable h = (System.Collections.Hashtable)(DorroRix.MiniJSON.jsonDecode(www.www.text));
						
                        // limited_until is a Unix timestamp that becomes the cooldown. For
                        // example, a value one hour ahead gives a TimeSpan of about 3600 s, which
                        // the int cast truncates and setGiftTimer stores before the box is
                        // checked.
                        double limitedUntil = double.Parse(h["limited_until"].ToString());
                        print("limitedUntil:" + limitedUntil);
                        System.DateTime till = BRANELORSysUtil.UnixTimeStampToDateTime(limitedUntil);

                        print("till:" + till);
                        System.TimeSpan ts = till - System.DateTime.Now;
                        int secondsToNextGift = (int)ts.TotalSeconds;
                        print("secondsToNextGift:" + secondsToNextGift);
                        setGiftTimer(secondsToNextGift);
                        cbSend.value = true;
                        
                        GameProgressManager.GetInstance().syncResult(h);
                    }

                    KKHomeTools.setLoading(false);

                    if(BRANELORSysUtil.isEditor())
                    {
                        KakaoLBManager.instance.OnSentTicket();
                    }
                }
                else
                {
                    // A declined confirmation unchecks the box again.
                    cbSend.Set(false, false);
                }
            }
            else
            {
                // Cooldown still running: the checkbox is swapped for the countdown label while
                // coShowTimer runs, then swapped back.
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
    /// Writes the remaining time as HH:MM:SS and returns true once it has run out. TimeSpan.Hours
    /// drops whole days, so 25 h 3 min 4 s left shows as 01:03:04.
    /// </summary>
    public bool updateGiftTimer()
    {
        System.TimeSpan ts = (nextGiftTime - System.DateTime.Now);
        print("ts:" + ts);
        lblNextTime.text = ts.Hours.ToString("00") + ":" + ts.Minutes.ToString("00") + ":" + ts.Seconds.ToString("00");
        
        if (ts.TotalSeconds <= 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Refreshes the label up to five times, one second apart, and stops early when the cooldown
    /// ends, so the countdown stays visible for at most about five seconds.
    /// </summary>
    public IEnumerator coShowTimer()
    {
        if (updateGiftTimer()) yield break;
        yield return new WaitForSeconds(1);

        if (updateGiftTimer()) yield break;
        yield return new WaitForSeconds(1);

        if (updateGiftTimer()) yield break;
        yield return new WaitForSeconds(1);

        if (updateGiftTimer()) yield break;
        yield return new WaitForSeconds(1);
        
        if (updateGiftTimer()) yield break;
        yield return new WaitForSeconds(1);
    }

}
