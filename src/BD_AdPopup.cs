/*
 * Opens a web notice panel under a throttle: once_a_day stores the next allowed Unix time in
 * player prefs, once_per_launch leaves a persistent marker object, and never does nothing. openAd
 * builds the address with an encrypted key, shows the panel and closes it after its show coroutine
 * ends.
 */
using UnityEngine;
using System.Collections;

public class BD_AdPopup : MonoBehaviour {

    public enum POPUP_BEHAVIOR { once_a_day, once_per_launch, never }
    public POPUP_BEHAVIOR popup_behavior;

    public IEnumerator openAdPopup()
    {
        if (popup_behavior == POPUP_BEHAVIOR.once_a_day)
        {
            long now = GameUtil.UnixTimeNow();
            // A missing value reads as -1, so the first run always opens the popup.
            long nextOpenTime = PlayerPrefsX.GetLong("DF_CRAZY_AD_OPEN_TIME", -1);
            if (now > nextOpenTime)
            {
                // The next allowed time is saved before the panel opens; 86400 seconds is one day,
                // so a popup shown at time T is blocked until T + 86400.
                PlayerPrefsX.SetLong("DF_CRAZY_AD_OPEN_TIME", now + 86400);

                yield return StartCoroutine(openAd());
            }
        }
        else if (popup_behavior == POPUP_BEHAVIOR.once_per_launch)
        {
            // The marker survives scene loads through DontDestroyOnLoad, so later calls in the
            // same launch find it and skip.
            if (GameObject.Find("BD_POPUP_OPEND") == null)
            {
                var popup_opened = new GameObject("BD_POPUP_OPEND");
                DontDestroyOnLoad(popup_opened);
                yield return StartCoroutine(openAd());
            }
        }
    }

    IEnumerator openAd()
    {
        string locale = BRANELORSysUtil.getLocale();

        string url = "http://www.partner-hotels.example/en/other/announcement.html";
        if (locale.Equals("zh-CN"))
        {
            url = "http://www.partner-hotels.example/sc/other/announcement.html";
        }
        else if (locale.Equals("zh-HK"))
        {
            url = "http://www.partner-hotels.example/sc/other/announcement.html";
        }


        var plainText = locale;
        Debug.Log("plainText : " + plainText);
        
        // EncryptV2 receives the device's unique identifier and the locale; its output is escaped
        // for use in a query string.
        string encryptText = WWW.EscapeURL(BRANELORCryptography.EncryptV2(SystemInfo.deviceUniqueIdentifier, plainText));
        
        url = "http://api-service.example/api/login?key=" + encryptText;

        

        var box = (Instantiate(Resources.Load("UI/panel webview notice") as GameObject) as GameObject).GetComponent<NoticePanelController>();
        box.setContent(null);
                    box.setWebViewPageURL(url);
        box.setText(string.Empty, string.Empty, string.Empty, TextManager.GetText("CLOSE"));
        yield return StartCoroutine(box.show());
        print("box:" + box);
        
        box.close();
    }

}
