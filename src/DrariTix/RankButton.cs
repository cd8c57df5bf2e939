/*
 * Shows or hides the rank button from the stored rankHidden flag and labels it with localized
 * text. A click opens a three-choice message box: the first choice opens the leaderboard, the
 * third opens the ranking page, and any other result does nothing. Both pages open through
 * WebviewManager only for registered users; everyone else gets a message instead. The ranking page
 * also needs the stored rank expiry to be no earlier than now, otherwise it shows the stored
 * per-language expiry message.
 */
using LitJson;
using DorroRix;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace DrariTix
{
    public class RankButton : MonoBehaviour
    {
        public UILabel btnLabel;
        public string keyRank;

        void Start()
        {
            // A missing key reads as 0, so the button shows. Values other than 0 or 1 leave the
            // active state unchanged.
            if(PlayerPrefs.GetInt("rankHidden")==0)
            {
                gameObject.SetActive(true);
            }
            else if(PlayerPrefs.GetInt("rankHidden")==1)
            {
                gameObject.SetActive(false);
            }
            btnLabel.text = TextManager.GetText(keyRank);
        }

        void onClickRank()
        {
            StartCoroutine(openRulePage());
        }

        IEnumerator openRulePage()
        {
            UIMCSMessageBox box = (Instantiate(Resources.Load("UI/panel leaderboard and competition message box")) as GameObject).GetComponent<UIMCSMessageBox>();
            yield return StartCoroutine(box.show());

            UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT result = box.dialogResult;

            // The box is closed before the chosen page opens in its own coroutine.
            box.close();

            if (result == UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT.first)
            {
                StartCoroutine(OpenLeaderboard());
            }
            else if (result == UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT.third)
            {
                StartCoroutine(onRanking());
            }
        }
        IEnumerator onRanking()
        {
            // Expiry is checked before registration, so an expired ranking shows the expiry text
            // even to registered users.
            if (compareDate())
            {
                if(WebviewManager.instance.isRegisterd)
                {
                    WebviewManager.instance.openRenderPage();
                }
                else
                {
                    UIMCSMessageBox messageBox = (Instantiate(Resources.Load("UI/panel no close button message box")) as GameObject).GetComponent<UIMCSMessageBox>();
                    messageBox.setText(null, TextManager.GetText("rankmsg"), TextManager.GetText("DIALOG_OK"), null);
                    yield return StartCoroutine(messageBox.show());
                    messageBox.close();
                }
            }
            else
            {
                UIMCSMessageBox messageBox = (Instantiate(Resources.Load("UI/panel no close button message box")) as GameObject).GetComponent<UIMCSMessageBox>();
                messageBox.setText(null, PlayerPrefs.GetString("rankExpireMessage_" + TextManager.Lang), TextManager.GetText("DIALOG_OK"), null);
                yield return StartCoroutine(messageBox.show());
                messageBox.close();
 

            }
        }

        bool compareDate()
        {
            // The quoted literals require '##' between the date parts, a space before the time,
            // and '*' between the time parts.
            const string DATETIME_FORMAT = "yyyy'##'MM'##'dd' 'HH'*'mm'*'ss";
            string rankExpireDateString = PlayerPrefs.GetString("rankExpireDate");
            DateTime rankExpireDate = DateTime.ParseExact(rankExpireDateString, DATETIME_FORMAT, null);

            // Only an expiry earlier than now returns false; an expiry equal to or later than now
            // counts as valid.
            if (rankExpireDate.CompareTo(DateTime.Now) == -1)
            {
                return false;
            }
            return true;
        }

        IEnumerator OpenLeaderboard()
        {
            if(WebviewManager.instance.isRegisterd)
            {
                WebviewManager.instance.openLeaderboard();
            }
            else
            {
                UIMCSMessageBox messageBox = (Instantiate(Resources.Load("UI/panel no close button message box")) as GameObject).GetComponent<UIMCSMessageBox>();
                messageBox.setText(null, TextManager.GetText("rankmsg"), TextManager.GetText("DIALOG_OK"), null);
                yield return StartCoroutine(messageBox.show());
                messageBox.close();
            }

        }
   

    }
}
