/*
 * Shows one friend slot for sending an invite and tracks its outcome through two flags.
 * pickInviteFriends fills the name and profile image from a Hashtable and pops up a balloon.
 * sendInviteMsg clears both flags and asks the messaging manager to send; a success event for this
 * UserId triggers a server call that parses the JSON reply, sets the next-invite timer and syncs
 * progress. IsFinishInvitation becomes true when either that call ends or a failure event arrives,
 * and IsSentInvitation is true only after an ok server reply, so callers can poll both.
 */
using System.Collections;
using UnityEngine;

public class UIMCSContinueInviteFriends : MonoBehaviour
{
    public UILabel lblFriendsName;

    public KKProfileImgLoader imgProfile;

    public UIPanel panelBalloon;

    public string UserId { get; set; }

    public bool IsSentInvitation { get; private set; }

    public bool IsFinishInvitation { get; private set; }

    private void OnEnable()
    {
        // Event subscriptions live only while enabled and are removed in OnDisable.
        KakaoManager.OnSentInvitation += OnSentInvitation;
        KakaoManager.OnSentInvitationFailed += HandleKakaoManagerOnSentInvitationFailed;
    }

    private void OnDisable()
    {
        KakaoManager.OnSentInvitation -= OnSentInvitation;
        KakaoManager.OnSentInvitationFailed -= HandleKakaoManagerOnSentInvitationFailed;
    }

    // Use this for initialization
    void Start()
    {
        panelBalloon.gameObject.SetActive(false);
    }

    public void pickInviteFriends(Hashtable ku)
    {
        // A null Hashtable leaves the slot unchanged; a non-null one must hold "user_id" and
        // "nickname" or ToString throws.
        if (ku != null)
        {
            this.UserId = ku["user_id"].ToString();
            imgProfile.load(this.UserId, KakaoManager.instance.getProfileThumbUrl(this.UserId));
            lblFriendsName.text = ku["nickname"].ToString();

            StartCoroutine(coShowBalloon());
        }
    }

    private IEnumerator coShowBalloon()
    {
        yield return new WaitForSeconds(0.5f);

        panelBalloon.gameObject.SetActive(true);

        // Grows the balloon from 0.6 times its scale back to its set scale with a spring ease over
        // 0.3s.
        iTween.ScaleFrom(panelBalloon.gameObject, iTween.Hash("scale", Vector3.one * 0.6f, "time", 0.3f, "easetype", "spring"));
    }

    public void sendInviteMsg()
    {
        this.IsSentInvitation = false;
        this.IsFinishInvitation = false;
        KakaoManager.instance.sendInviteMsg(this.UserId);
    }

    void OnSentInvitation(string id)
    {
        // Every enabled slot receives the event, so the id check keeps a slot from reacting to
        // invites sent for other friends; UserId stays null until a friend is picked.
        if (this.UserId != null && this.UserId.Equals(id))
            StartCoroutine(coOnSentInvitation(id));
    }

    private void HandleKakaoManagerOnSentInvitationFailed(string obj)
    {
        // The failed id is not compared, so every subscribed slot marks itself finished and
        // unsent.
        this.IsSentInvitation = false;
        this.IsFinishInvitation = true;
    }

    IEnumerator coOnSentInvitation(string _kkid)
    {
        MCSWWW www =
            new MCSWWW(BRANELORServerUtil.instance.getURL_invite(_kkid));
        // Loading indicator is shown only for the server round trip.
        KKHomeTools.setLoading(true);
        yield return StartCoroutine(BRANELORServerUtil.instance.coRequestWWW(www));
        KKHomeTools.setLoading(false);

        if (www.wwwStatus == MCSWWW.WWW_STATUS.ok)
        {
            var hwww = (Hashtable) DorroRix.MiniJSON.jsonDecode(www.www.text);

            if (hwww["invitations"] != null)
            {
                var invitations = hwww["invitations"] as ArrayList;
                //같은 kkid의  Object를 찾아 낸다.
                var invitation = getInvitationByKKID(_kkid, invitations);
                print("invitation: found "+ invitation);
                //ttl 값을 이용해 다음날까지 몇초가 남았나를 계산한다.
                if (invitation != null)
                {
                    // A ttl of 1 gives 1 * 24 * 60 * 60 = 86400 seconds until the next invite.
                    int tillDay = int.Parse(invitation["ttl"].ToString());
                    print("tillDay:" + tillDay);

                    int secondsToNextInvite = tillDay * 24 * 60 * 60;

                    print("secondsToNextInvite:" + secondsToNextInvite);
                    KKHomeManager.instance.setInvitationTimer(this.UserId, secondsToNextInvite);
                }
                else
                {
                    // No entry for this friend falls back to the default interval.
                    KKHomeManager.instance.setInvitationTimer(this.UserId, AppConfig.kInviteIntervalDefault);
                }
            }
            else
            {
                KKHomeManager.instance.setInvitationTimer(this.UserId, AppConfig.kInviteIntervalDefault);
            }

            GameProgressManager.GetInstance().syncResult(hwww);

            this.IsSentInvitation = true;

            KKHomeManager.instance.toast(TextManager.GetText("INVITATION_SENT_TITLE"), TextManager.GetText("INVITATION_SENT_BODY"));
        }


        // Set whatever the server status, so a failed request ends as finished with
        // IsSentInvitation still false.
        this.IsFinishInvitation = true;
    }

    Hashtable getInvitationByKKID(string kkid, ArrayList invitations)
    {
        // Returns the first entry whose "uid" text matches; an empty list gives null.
        foreach (Hashtable i in invitations)
        {
            if (i["uid"].ToString().Equals(kkid))
            {
                return i;
            }
        }
        return null;
    }
}
