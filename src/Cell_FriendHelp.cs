/*
 * Shows one app friend as a row in the friend-help list, with name, level and commander icon, and
 * lets the player pick that friend's commander as a helper when no cooldown is running.
 * load(cellIndex) finds the friend and calls restoreGiftTimer, which turns the help log's
 * seconds-left into an absolute nextGiftTime. Update then checks about once a second and shows
 * either the toggle or the countdown label. Toggling the box runs coSendTicket. It either stores
 * the commander and helper on OS_RequestCommander and raises OnHelpCommanderSelected, or shows the
 * countdown for a few seconds. setNullCell and the invite and square modes turn the row into a
 * placeholder, and Start keeps that layout.
 */
using UnityEngine;
using System;
using System.Collections;
using DorroRix;

public class Cell_FriendHelp : UIMCSCell
{
    #region for debug

    public enum SPECIAL_CELL_MODE { normal, invite, square };
    public SPECIAL_CELL_MODE special_cell_mode { get; set; }

    #endregion

    public static event Action OnHelpCommanderSelected;

    public UI_RankingCategoryTab.RANKING_CATEGORY rankingCategory;

    public KKProfileImgLoader photoLoader;
    public UILabel lbl_level;
    public UISprite bg;
    public UILabel lblName;
    public bool _mine;
    public UISprite cell_bg_selected;
    public int cellIndex;
    public UIDragScrollView panelBG;
    public UIDragScrollView panelContents;
    private BRANELORSocialUser socialUser;
    private bool isNullCell = false;
    public bool allowTicket = false;

    public UIToggle cbSend;
    public DateTime nextGiftTime;
    public UILabel lblNextTime;

    public UICellSpecialMode specialCell;

    public UIDragScrollView panelMessageOnOnly;
    private float checkInterval = 1.0f;
    /// <summary>
    /// Starting at infinity makes the first Update pass the interval check at once, so the toggle
    /// state is set on the first frame rather than a second later.
    /// </summary>
    private float elapsed = Mathf.Infinity;

    public OS_UICommanderIcon commanderIcon;

    public void Start()
    {
        // Invite and square modes show only specialCell and return early, so the null-cell check
        // below is skipped for them.
        if (specialCell != null &&
            (special_cell_mode == SPECIAL_CELL_MODE.invite ||
                special_cell_mode == SPECIAL_CELL_MODE.square))
        {
            specialCell.gameObject.SetActive(true);
            panelContents.gameObject.SetActive(false);
            return;
        }
        else
        {
            if (specialCell)
            {
                specialCell.gameObject.SetActive(false);
            }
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

    public override void loadPhoto()
    {
        // Needs load to have run first, because socialUser is only assigned there.
        photoLoader.load(socialUser.id, socialUser.profile_url, false);
    }

    private void onMenuStripMessage()
    {
        KakaoLBManager.instance.onMenuStripMessage();
    }

    public void setNullCell()
    {
        // Start reads this flag, so a row marked empty before Start keeps its contents hidden.
        isNullCell = true;
        panelContents.gameObject.SetActive(false);
        panelBG.gameObject.SetActive(true);
        foreach (Transform child in panelBG.transform)
        {
            // Background children are made fully transparent instead of being disabled. This keeps
            // the panel active while the empty row shows nothing.
            child.GetComponent<UIWidget>().alpha = 0.0f;
        }
        // Turning off the button message and the collider stops the blank row from taking taps.
        GetComponent<UIButtonMessage>().enabled = false;
        GetComponent<BoxCollider>().enabled = false;
    }

    public void load(int cellIndex)
    {
        // cellIndex selects a uid from app_friends_uids, and that uid is the key into
        // app_friends_users.
        socialUser = KakaoManager.instance.app_friends_users[KakaoManager.instance.app_friends_uids[cellIndex]];

        commanderIcon.setCommanderInfo(socialUser.commander_id, socialUser.commander_exp, socialUser.commander_special_level);

        this.cellIndex = cellIndex;
        this.allowTicket = socialUser.allowMessage;
        lblName.text = socialUser.name;
        // The level shown is derived from the friend's levelScore through getPlayerLevelByExp.
        lbl_level.text = OS_Player.instance.getPlayerLevelByExp(socialUser.levelScore).ToString();
        panelMessageOnOnly.gameObject.SetActive(true);

        // When the friend does not allow messages, the toggle is forced unchecked.
        if (!allowTicket && cbSend != null)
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
        restoreGiftTimer();
    }

    

    public void restoreGiftTimer()
    {
        // helpLogs is keyed by friend id. An entry means a help cooldown exists for this friend.
        if (FriendHelpPanelController.instance.helpLogs.ContainsKey(socialUser.id))
        {
            Hashtable item = FriendHelpPanelController.instance.helpLogs[socialUser.id] as Hashtable;
            // limited_time_left arrives as a string of seconds. For example, "90" read at 12:00:00
            // gives a nextGiftTime of 12:01:30.
            int secondsToTheNextHelp = int.Parse(item["limited_time_left"] as string);
            nextGiftTime = System.DateTime.Now.AddSeconds(secondsToTheNextHelp);
        }
        else
        {
            // MinValue makes every later DateTime.Now comparison true, so the friend counts as
            // available at once.
            nextGiftTime = DateTime.MinValue;
        }
    }
    void Update()
    {
        elapsed += Time.deltaTime;
        // The elapsed counter limits this check to about once per checkInterval second instead of
        // once per frame.
        if (cbSend != null && elapsed > checkInterval)
        {
            if (System.DateTime.Now > nextGiftTime)
            {
                cbSend.gameObject.SetActive(true);
                // The second argument is false so that this refresh is not reported as a player
                // change and does not start onClickSendTicket.
                cbSend.Set(false, false);
            }
            else
            {
                // While the cooldown runs, the toggle is hidden, the countdown label is shown and
                // refreshed, and the box is held checked.
                cbSend.gameObject.SetActive(false);
                lblNextTime.gameObject.SetActive(true);
                updateGiftTimer();
                cbSend.Set(true, false);
            }
            elapsed = 0.0f;
        }

    }

    public void onClickSendTicket()
    {
        // UIToggle.current is the toggle raising this callback, and its value is the new state.
        StartCoroutine(coSendTicket(UIToggle.current.value));
    }

    private IEnumerator coSendTicket(bool active)
    {
        // The toggle also reports its starting (unchecked) state as the list fills: an uncheck asks for
        // something only while the box is held checked for a cooldown.
        if (!active && DateTime.Now > nextGiftTime)
            yield break;
        bool canSend = DateTime.Now > nextGiftTime;

        if (canSend)
        {
            print("select help commander");
            OS_PD_CommanderInfo com = new OS_PD_CommanderInfo();
            com.commander_id = socialUser.commander_id;
            com.exp = socialUser.commander_exp;
            com.special_level = socialUser.commander_special_level;

            // Nothing is sent from here. The chosen commander is left on the OS_RequestCommander
            // instance with createOnGameStart set.
            OS_RequestCommander.instance.requestCommander = com;

            OS_RequestCommander.instance.createOnGameStart = true;

            OS_HelperUser user = new OS_HelperUser();
            user.uid = socialUser.id;
            user.name = socialUser.name;
            user.profile_url = socialUser.profile_url;

            OS_RequestCommander.instance.helperUser = user;

            // The null check covers the case where no listener is subscribed to the static event.
            if (OnHelpCommanderSelected != null)
                OnHelpCommanderSelected();


        }
        else
        {
            // During a cooldown the box is held checked while coShowTimer shows the countdown, and
            // then the toggle is restored.
            cbSend.value = true;
            cbSend.gameObject.SetActive(false);
            lblNextTime.gameObject.SetActive(true);
            yield return StartCoroutine("coShowTimer");
            lblNextTime.gameObject.SetActive(false);
            cbSend.gameObject.SetActive(true);
        }
    }


    public bool updateGiftTimer()
    {
        TimeSpan ts = nextGiftTime - DateTime.Now;
        print("ts:" + ts);

        // Only the Hours component is shown. A span of 1 day 2 h 3 m 4 s displays as 02:03:04.
        lblNextTime.text = ts.Hours.ToString("00") + ":" + ts.Minutes.ToString("00") + ":" + ts.Seconds.ToString("00");

        // Returning true once the time is reached tells coShowTimer to stop early.
        if (ts.TotalSeconds <= 0)
            return true;
        return false;
    }

    public IEnumerator coShowTimer()
    {
        // Refreshes the label up to five times, one second apart, and stops as soon as
        // updateGiftTimer reports zero. A caller waiting on it resumes after about five seconds at
        // most.
        if (updateGiftTimer())
            yield break;
        yield return new WaitForSeconds(1.0f);
        if (updateGiftTimer())
            yield break;
        yield return new WaitForSeconds(1.0f);
        if (updateGiftTimer())
            yield break;
        yield return new WaitForSeconds(1.0f);
        if (updateGiftTimer())
            yield break;
        yield return new WaitForSeconds(1.0f);
        if (updateGiftTimer())
            yield break;
        yield return new WaitForSeconds(1.0f);
    }
}
