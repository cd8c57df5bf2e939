/*
 * Shows one friend from the full friend list, with an invite button that is enabled according to
 * the cooldown, the message-blocked flag, the device flag and any invitation already held by the
 * server. setInfo(n) finds the friend, restores the cooldown from KKHomeManager and recomputes the
 * buttons. onClickInvite checks the daily limit and the cooldown, asks for confirmation, records
 * this row in the static invitingCell and asks KakaoManager to send. The outcome arrives through
 * events subscribed in OnEnable. On success, the row whose id matches reports the invite to the
 * server and sets a new cooldown from the returned ttl or a default. On failure, the row in
 * invitingCell disables its buttons.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using DorroRix;

public class Cell_Invite : UIMCSCell
{
    public KKProfileImgLoader photoLoader;
    public UILabel lblName;

    public int index = 0;

    public UILabel lblPage;
    private int currentPage = 0;
    private int totalPage = 0;

    private string _kkid;
    public UIButton btnInvite;
    public UIButton btnInviteNoReward;
    private bool isMessageBlocked;
    private bool isSupportedDevice;
    Hashtable aFriend;

    public GameObject pnlReward;
    public GameObject pnlNoReward;

    public UILabel lblRewardCoinVal;

    public DateTime nextInvitationTime;

    /// <summary>
    /// Holds the last row that started an invite, so the failure handler can find that row.
    /// </summary>
    static Cell_Invite invitingCell;



    void OnEnable()
    {
        // Only enabled rows are subscribed. Every enabled row receives each event and checks
        // whether it applies to itself.
        KakaoManager.OnSentInvitation += OnSentInvitation;
        KakaoManager.OnSentInvitationFailed += HandleOnSentInvitationFailed;
    }

    void OnDisable()
    {
        KakaoManager.OnSentInvitation -= OnSentInvitation;
        KakaoManager.OnSentInvitationFailed -= HandleOnSentInvitationFailed;
    }

    // Use this for initialization
    public new void Awake()
    {
    }
    void Start()
    {
        // The reward and no-reward panels are mutually exclusive, and the coin amount is filled in
        // only when the reward is shown.
        bool showReward = GameProgressManager.GetInstance().shouldShowInviteRewardInfo();
        if (pnlReward)
            pnlReward.SetActive(showReward);
        if (pnlNoReward)
            pnlNoReward.SetActive(!showReward);

        if (showReward)
        {
            lblRewardCoinVal.text = "+" + RemoteLevelLoadManager.instance.Invitation_reward_cnt.ToString(AppConfig.kScoreFormat);
        }
    }

    private bool canSendInvitation()
    {
        // All three conditions must hold: the cooldown has passed, the friend is not
        // message-blocked, and the device is supported.
        return DateTime.Now > nextInvitationTime && !isMessageBlocked && isSupportedDevice;
    }

    public override void loadPhoto()
    {
        photoLoader.load(_kkid,
                         aFriend["profile_image_url"] as string);
    }

    public void setInfo(int n)
    {
        bool refreshCache = BRANELORCacheUtil.needRefreshCache("cache_profile");

        // n selects a uid, and that uid is the key into all_friends.
        _kkid = KakaoManager.instance.getAllFirendsUidByIndex(n);

        aFriend = KakaoManager.instance.all_friends[_kkid];

        photoLoader.gameObject.SetActive(true);

        // Names longer than 16 characters are cut to 14 plus "...". A 20-character name becomes 17
        // characters, while a 16-character name is shown whole.
        if (aFriend["nickname"].ToString().Length > 16)
        {
            lblName.text = aFriend["nickname"].ToString().Substring(0, 14) + "...";
        }
        else
        {
            lblName.text = aFriend["nickname"].ToString();
        }



        nextInvitationTime = KKHomeManager.instance.restoreInvitationTimer(_kkid);

        isMessageBlocked = KakaoManager.instance.getMessageBlocked(_kkid);
        isSupportedDevice = KakaoManager.instance.getSupportedDevice(_kkid);

        // For supported devices, the branch below sets both buttons again, so the result there
        // depends only on whether the server holds an invitation.
        bool canSend = canSendInvitation();
        btnInvite.isEnabled = canSend;
        btnInviteNoReward.isEnabled = canSend;

        if (isSupportedDevice)
        {
            //do not invite this guy if it's already invited(and also maintained by the server).
            Hashtable invite = InvitePanelController.instance.getInvitationByKKUserId(_kkid);
            if (invite != null)
            {
                // ttl is in days. For example, 3 gives 3 * 86400 = 259200 seconds of cooldown.
                int tillDay = int.Parse(invite["ttl"].ToString());
                int secondsToNextInvite = tillDay * ((60 * 60) * 24);
                KKHomeManager.instance.setInvitationTimer(_kkid, secondsToNextInvite);
                btnInvite.isEnabled = false;
                btnInviteNoReward.isEnabled = false;
            }
            else
            {
                btnInvite.isEnabled = true;
                btnInviteNoReward.isEnabled = true;
            }
        }
    }

    private Hashtable getInvitationByKKID(string kkid, ArrayList invitations)
    {
        // Returns the first entry whose uid matches, or null when none matches or the list is
        // empty.
        foreach (Hashtable item in invitations)
        {
            if (item["uid"].ToString().Equals(kkid))
            {
                return item;
            }
        }
        return null;
    }

    private bool canSendInviteToday()
    {
        // The comparison is strict, so once todayInvitationCount equals maxCntPerDay no further
        // invite is allowed that day.
        return GameProgressManager.GetInstance().invitationInfo.todayInvitationCount
            < GameProgressManager.GetInstance().invitationInfo.maxCntPerDay;
    }

    IEnumerator onClickInvite()
    {
        if (!canSendInviteToday())
        {
            KakaoLBManager.instance.toast(
                TextManager.GetText("SERVER_ERROR_TITLE_311"),
                TextManager.GetText("SERVER_ERROR_BODY_331"));

            yield break;
        }

        // Only the cooldown is checked here, not the blocked or device flags.
        bool canSendInvite = DateTime.Now > nextInvitationTime;

        if (!canSendInvite)
        {
            KakaoLBManager.instance.toast(
                TextManager.GetText("INVITE_SEND_NOT_ALLOWED_TITLE"),
                        TextManager.GetText("INVITE_SEND_NOT_ALLOWED_BODY"));
            btnInvite.isEnabled = false;
            btnInviteNoReward.isEnabled = false;

        }
        else
        {
            // This local _kkid comes from the friend's user_id and hides the field of the same
            // name within this block.
            string _kkid = aFriend["user_id"].ToString();
            string to_name = KakaoManager.instance.getKKNameById(_kkid);
            UIMCSMessageBox box = KKHomeTools.createMsgBox(
                TextManager.GetText("SEND_INVITE_CONFIRM_TITLE"),
                TextManager.GetText("SEND_INVITE_CONFIRM_BODY").Replace("#RECEIVER#", to_name),
                TextManager.GetText("YES"),
                TextManager.GetText("NO"));
            yield return StartCoroutine(box.show());
            UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT result = box.dialogResult;
            box.close();
            if (result == UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT.YES)
            {
                // The row is recorded before sending, so a failure event raised during or after
                // the send finds it.
                invitingCell = this;
                KakaoManager.instance.sendInviteMsg(_kkid);
            }
            else
            {
                box.close();
            }
        }
    }

    void HandleOnSentInvitationFailed(string id)
    {
        // The failure carries an error code, not a friend id, so only the row that sent the last
        // invite disables its buttons.
        if (invitingCell == this)
        {
            btnInvite.isEnabled = false;
            btnInviteNoReward.isEnabled = false;
        }
    }

    void OnSentInvitation(string id)
    {
        // A success event is handled only by the row whose friend id matches.
        if (_kkid != null && _kkid.Equals(id))
        {
            StartCoroutine(coOnSentInvitation(id));
        }
    }

    IEnumerator coOnSentInvitation(string _kkid)
    {
        string url = BRANELORServerUtil.instance.getURL_invite(_kkid);
        MCSWWW www = new MCSWWW(url);

        KKHomeTools.setLoading(true);
        yield return StartCoroutine(BRANELORServerUtil.instance.coRequestWWW(www));
        // The loading overlay is cleared whatever the request status. When the request fails,
        // nothing else changes.
        KKHomeTools.setLoading(false);

        if (www.wwwStatus == MCSWWW.WWW_STATUS.ok)
        {
            Hashtable serverData = (Hashtable)DorroRix.MiniJSON.jsonDecode(www.www.text);
            //check whether the send invite is backfired.
            if (serverData["invitations"] != null)
            {
                // The server nests the list under the key invitations twice.
                ArrayList invitations = (serverData["invitations"] as Hashtable)["invitations"] as ArrayList;

                Hashtable invitation = getInvitationByKKID(_kkid, invitations);
                print("invitation: found " + invitation);
                if (invitation != null)
                {
                    int tillDay = int.Parse(invitation["ttl"].ToString());
                    print("tillDay:" + tillDay);
                    int secondsToNextInvite = tillDay * ((60 * 60) * 24);
                    print("secondsToNextInvite:" + secondsToNextInvite);
                    //set the next invite time.
                    KKHomeManager.instance.setInvitationTimer(_kkid, secondsToNextInvite);
                }
                else
                {
                    // When the server lists no invitation for this friend, the default interval
                    // AppConfig.kInviteIntervalDefault is used as the cooldown.
                    KKHomeManager.instance.setInvitationTimer(_kkid, AppConfig.kInviteIntervalDefault);
                }
            }
            else
            {
                KKHomeManager.instance.setInvitationTimer(_kkid, AppConfig.kInviteIntervalDefault);
            }
            // After the server reply is synced, the buttons are disabled, the invite panel is
            // notified and a confirmation toast is shown.
            GameProgressManager.GetInstance().syncResult(serverData);
            btnInvite.isEnabled = false;
            btnInviteNoReward.isEnabled = false;
            InvitePanelController.instance.onDidInvite();
            KKHomeManager.instance.toast(TextManager.GetText("INVITATION_SENT_TITLE"),
                                          TextManager.GetText("INVITATION_SENT_BODY"));
        }
    }
}
