/*
 * Keeps the register button's label in step with membership. At start and on each membership
 * change it shows a loading label and spinner and waits for the login check. It then shows the
 * my-profile text only for registered users with complete information, and the signup text
 * otherwise. With no network it hides itself. A click opens the profile or signup page if the
 * stored register expiry has not passed, otherwise it shows the stored per-language expiry
 * message.
 */
using System.Collections;
using UnityEngine;
using DorroRix;
using LitJson;
using System;

namespace DrariTix
{
    public class RegisterButton : MonoBehaviour
    {
        public UILabel btnLabel;
        public UISprite spriteLoading;
        public string keyLoading;
        public string keySignup;
        public string keyMyProfile;

        void OnEnable()
        {
            // Subscribing in OnEnable and unsubscribing in OnDisable keeps the handler attached
            // only while the button is active.
            WebviewManager.onMembershipStateChanged += HandleonMembershipStateChanged;
        }

        private void HandleonMembershipStateChanged()
        {
            StartCoroutine(checkMembership());
        }
        
        void OnDisable()
        {
            WebviewManager.onMembershipStateChanged -= HandleonMembershipStateChanged;
        }        
        
        void Start()
        {
            StartCoroutine(checkMembership());
        }
        
        IEnumerator checkMembership()
        {
            // The spinner is hidden first, so it stays hidden on the offline path.
            spriteLoading.gameObject.SetActive(false);
            if(Application.internetReachability != NetworkReachability.NotReachable) {
                btnLabel.text = TextManager.GetText(keyLoading);
                spriteLoading.gameObject.SetActive(true);
                yield return StartCoroutine(DorroRix.MonoSingletonBase<BD_MembershipChecker>.instance.checkLogin()); //-Coroutine
                spriteLoading.gameObject.SetActive(false);
                if (WebviewManager.instance.isRegisterd)
                {
                    if (WebviewManager.instance.isFillAllInfomation)
                    {
                        btnLabel.text = TextManager.GetText(keyMyProfile);
                    }
                    else 
                    { 
                        btnLabel.text = TextManager.GetText(keySignup);
                    }
                }
                else
                {
                    btnLabel.text = TextManager.GetText(keySignup);
                }
                
            } else {
                // Hiding the button runs OnDisable, which drops the membership handler, so later
                // changes no longer reach this button until it is enabled again.
                gameObject.SetActive(false);
            }

        }
        void onClickProfile()
        {
            StartCoroutine(onRegristion());
        }

        IEnumerator onRegristion()
        {
            if(compareDate())
            {
                WebviewManager.instance.openMyProfileOrSignup();
            }
            else
            {
                UIMCSMessageBox messageBox = (Instantiate(Resources.Load("UI/panel no close button message box")) as GameObject).GetComponent<UIMCSMessageBox>();
                messageBox.setText(null, PlayerPrefs.GetString("registerExpireMessage_" + TextManager.Lang), TextManager.GetText("DIALOG_OK"), null);
                yield return StartCoroutine(messageBox.show());
                messageBox.close();
            }
        }

        bool compareDate()
        {
            const string DATETIME_FORMAT = "yyyy'##'MM'##'dd' 'HH'*'mm'*'ss";
            string registerExpireDateString = PlayerPrefs.GetString("registerExpireDate");
            DateTime registerExpireDate = DateTime.ParseExact(registerExpireDateString, DATETIME_FORMAT, null);

            // This uses the same format and comparison as the rank button: only an expiry earlier
            // than now blocks the profile page.
            if(registerExpireDate.CompareTo(DateTime.Now) == -1)
            {
                return false;
            }
            return true;
        }
    }
}
