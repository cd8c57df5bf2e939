/*
 * Shows one inbox mail stored as a Hashtable. The row displays the sender (a GM when from_uid is
 * "0", otherwise a friend with a profile photo), the body, the product type and count, the
 * accepted state and the expiry. load fills every field from the mail's string values and fixes
 * due_date from the seconds remaining. Update then redraws that as a live countdown every frame.
 * onClickAcceptMail asks the server to accept the mail and syncs the reply into game progress. It
 * then disables the buttons and either removes the mail from RemoteLevelLoadManager's Mailbox or
 * marks it accepted when show_always is "1". A static map, built once, turns pr_type strings into
 * MSG_TYPE.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Text;
using DorroRix;

public class Cell_Inbox : UIMCSCell
{
    public enum MSG_FROM { gm, normal };
    public enum MSG_TYPE { normal, bullet, coins, bills, commander_coupons };

    public MSG_FROM msg_from;
    public MSG_TYPE msg_type = MSG_TYPE.normal;

    public UILabel lblValidUntil;
    public UILabel lblName;
    public UILabel lblBody;
    public Hashtable mail;

    public UILabel lblPrCnt;

    public KKProfileImgLoader photoLoader;
    public string kkid;

    public int index = 0;

    public GameObject pnlNormalMessage;
    public GameObject pnlProductMessage;
    public GameObject pnlContents;
    public GameObject pnlNullCell;


    public GameObject pnlAccetedOnly;
    public GameObject pnlUnAccetedOnly;

    public UISprite spriteGMPhoto;
    public UISprite spritePrBills;
    public UISprite spritePrBullet;
    public UISprite spritePrCoins;
    public UISprite spritePrCommanderCoupons;

    public UIButton btnPrAccept;
    public UIButton btnMsgOk;
    public UILabel lblBtnMsgOk;
    public UILabel lblCreateTime;

    float remainingTime;
    DateTime due_date;
    /// <summary>
    /// This map is shared by all inbox rows. It is built in load the first time any mail carries a
    /// pr_type.
    /// </summary>
    static Dictionary<string, int> ais;

    public void load(Hashtable mail, bool refreshCache)
    {
        pnlNullCell.SetActive(false);
        pnlContents.SetActive(true);
        this.mail = mail;
        this.kkid = mail["from_uid"].ToString();
        // A sender id of "0" marks a GM mail. GM rows show spriteGMPhoto in place of the profile
        // photo loader.
        msg_from = kkid.Equals("0") ? MSG_FROM.gm : MSG_FROM.normal;
        spriteGMPhoto.gameObject.SetActive(msg_from == MSG_FROM.gm);
        photoLoader.gameObject.SetActive(msg_from == MSG_FROM.normal);

        lblBody.text = mail["body"].ToString();
        if (msg_from == MSG_FROM.gm)
        {
            lblName.text = TextManager.GetText("GM_NAME");
        }
        else
        {
            lblName.text = KakaoManager.instance.getKKNameById(kkid);
        }

        // loadThumb depends on msg_from set above and only loads a photo for normal senders.
        loadThumb();
        string mailType = mail["pr_type"] as string;
        // The map is built only when a pr_type exists. The check below tests mailType first, so
        // ais is never read while it is still null.
        if (mailType != null && Cell_Inbox.ais == null)
        {
            Dictionary<string, int> types = new Dictionary<string, int>(4);
            types.Add("bullet", 0);
            types.Add("coins", 1);
            types.Add("bills", 2);
            types.Add("commander_coupons", 3);
            Cell_Inbox.ais = types;
        }
        int typeIndex;
        // The 0..3 range matches the four map entries. For example, "coins" maps to 1, which sets
        // MSG_TYPE.coins, while an unlisted string falls to the normal branch.
        if (mailType != null && Cell_Inbox.ais.TryGetValue(mailType, out typeIndex) && typeIndex >= 0 && typeIndex <= 3)
        {
            //only update when there is a vale for pr_type
            switch (typeIndex)
            {
                case 0:
                    msg_type = MSG_TYPE.bullet;
                    break;
                case 1:
                    msg_type = MSG_TYPE.coins;
                    break;
                case 2:
                    msg_type = MSG_TYPE.bills;
                    break;
                case 3:
                    msg_type = MSG_TYPE.commander_coupons;
                    break;
            }
        }
        else
        {
            //when there is no pr_type or not the type listed in the dictionary
            msg_type = MSG_TYPE.normal;
        }


        //set panel dependent on the message type;
        pnlNormalMessage.SetActive(msg_type == MSG_TYPE.normal);
        // Any product type shows the product panel in place of the plain message panel.
        pnlProductMessage.SetActive(msg_type != MSG_TYPE.normal);


        //set the product message sprite according to the message type
        foreach (UIMCS_InboxPrIcon inboxSprIcon in GetComponentsInChildren<UIMCS_InboxPrIcon>())
        {
            // Each child icon receives the type and sets its own sprite from it.
            inboxSprIcon.setMsgPrType(msg_type);
        }

        //set product info
        lblPrCnt.text = int.Parse(mail["pr_cnt"] as string).ToString(AppConfig.kScoreFormat);

        // The button label is only replaced when btn_text is a string. Otherwise the label keeps
        // its current text.
        if (mail["btn_text"] is string)
        {
            lblBtnMsgOk.text = mail["btn_text"] as string;
        }

        // accepted is compared with the string "1", so a mail whose value is anything else keeps
        // both buttons enabled.
        if (mail["accepted"].Equals("1"))
        {
            btnMsgOk.isEnabled = false;
            btnPrAccept.isEnabled = false;
        }
        else
        {
            btnMsgOk.isEnabled = true;
            btnPrAccept.isEnabled = true;
        }

        // The due date is measured from the moment load runs. For example, "3600" gives a due_date
        // one hour after load.
        remainingTime = float.Parse(mail["valid_time_remaining"] as string);
        due_date = System.DateTime.Now.AddSeconds(remainingTime);
        // created_time is read as Unix seconds and shown as local time.
        lblCreateTime.text = JavaTimeStampToDateTime(double.Parse(mail["created_time"] as string));

        // "1" shows the accepted-only panel and "0" shows the unaccepted one. Any other value
        // hides both panels.
        pnlAccetedOnly.SetActive(mail["accepted"].Equals("1"));
        pnlUnAccetedOnly.SetActive(mail["accepted"].Equals("0"));
    }



    public static string JavaTimeStampToDateTime(double javaTimeStamp)
    {
        // Unix timestamp is seconds past epoch
        DateTime dtDateTime = new DateTime(1970, 1, 1, 0, 0, 0, 0, System.DateTimeKind.Utc);
        // The seconds are rounded to whole seconds, converted from UTC to local time, and
        // formatted with "g" (short date and short time in the current culture).
        dtDateTime = dtDateTime.AddSeconds(Math.Round(javaTimeStamp)).ToLocalTime();
        return dtDateTime.ToString("g");
    }

    public void loadThumb()
    {
        if (msg_from == MSG_FROM.normal)
        {
            bool refreshCache = BRANELORCacheUtil.needRefreshCache("cache_profile");
            photoLoader.gameObject.SetActive(true);
            photoLoader.load(kkid,
                        KakaoManager.instance.getProfileThumbUrl(kkid),
                        false);
        }
    }
    void Update()
    {
        // The label is rebuilt every frame, so the countdown ticks down without any timer of its
        // own.
        lblValidUntil.text = getFormattedRemaingTime();
    }

    public string getFormattedRemaingTime()
    {
        StringBuilder sb = new StringBuilder();

        DateTime now = System.DateTime.Now;
        System.TimeSpan diff = due_date.Subtract(now);
        if (diff.TotalSeconds > 0)
        {
            // The day and hour parts are added only when they are above zero. A span of 0 d 0 h 5
            // m 7 s reads 05:07, and 1 d 2 h 3 m 4 s reads "1 <days> 02:03:04", with NGUI yellow
            // colour tags around each number.
            if (diff.Days > 0)
                sb.AppendFormat("[FFFF00]{0}[-]{1} ", diff.Days, TextManager.GetText("T__DAYS"));
            if (diff.Hours > 0)
                sb.AppendFormat("[FFFF00]{0:00}[-]:", diff.Hours);

            sb.AppendFormat("[FFFF00]{0:00}[-]:[FFFF00]{1:00}[-]",
                diff.Minutes,
                diff.Seconds);
        }
        else
        {
            // At zero or past the due date, the localized expired text replaces the countdown.
            return TextManager.GetText("EXPIRED");
        }
        return sb.ToString();
    }

    public void unloadThumb()
    {
        photoLoader.gameObject.SetActive(false);
    }

    IEnumerator onClickAcceptMail()
    {
        string mail_cd = mail["id"].ToString();
        MCSWWW www = new MCSWWW(BRANELORServerUtil.instance.getURL_accept_mail(mail_cd));
        // The loading overlay stays up for the request and is cleared below whatever the status.
        KKHomeTools.setLoading(true);
        yield return StartCoroutine(BRANELORServerUtil.instance.coRequestWWW(www));

        // When the request does not succeed, only the loading overlay changes.
        if (www.wwwStatus == MCSWWW.WWW_STATUS.ok)
        {
            btnMsgOk.isEnabled = false;
            btnPrAccept.isEnabled = false;
            pnlAccetedOnly.SetActive(true);
            pnlUnAccetedOnly.SetActive(false);


            Hashtable serverData = (Hashtable)DorroRix.MiniJSON.jsonDecode(www.www.text);
            GameProgressManager.GetInstance().syncResult(serverData);

            // The match is found by comparing each mail id with mail_cd. The loop breaks right
            // after a removal, so the list is not iterated again once it has changed.
            foreach (Hashtable tmail in RemoteLevelLoadManager.instance.Mailbox)
            {
                print("GameUtil.isMailFromGM (mail):" + GameUtil.isMailFromGM(tmail));
                if (tmail["id"].Equals(mail_cd))
                {
                    // Mails with show_always "1" stay in the Mailbox and are only marked accepted.
                    // All others are removed.
                    if (!tmail["show_always"].Equals("1"))
                    {
                        RemoteLevelLoadManager.instance.Mailbox.Remove(tmail);
                    }
                    else if (tmail["show_always"].Equals("1"))
                    {
                        tmail["accepted"] = "1";
                    }
                    break;
                }
            }

        }
        KKHomeTools.setLoading(false);
        yield break;
    }

    public void setNullCell()
    {
        // An empty row shows only the null panel and hides both message layouts.
        pnlNullCell.SetActive(true);
        pnlContents.SetActive(false);
        pnlProductMessage.SetActive(false);
        pnlNormalMessage.SetActive(false);
    }
}
