/*
 * Coroutines that open modal panels and wait for each to finish: daily quests, achievements,
 * trophies, the star shop, the leaderboard and ranking dialogs, and the event introduction. Each
 * panel is either created through BRANELORSysUtil.createUI or instantiated from a prefab under
 * "UI/" in Resources. Each panel follows the same order: yield on show(), read dialogResult, then
 * call close(). Some results chain into further coroutines. Leaderboard and ranking pages open
 * through WebviewManager only when it reports a registered user; otherwise a one-button notice is
 * shown. Ranking also checks an expiry time stored in PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using System;
using DrariTix;

public class BDBaseWin : UIMCSBaseWin {
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public IEnumerator coDailyQuests() {
        UIMCSMessageBox p = BRANELORSysUtil.createUI<UIMCSMessageBox>("panel daily quests list box");
        yield return StartCoroutine(p.show());
        p.close();
    }


    /// <summary>
    /// Shows the leaderboard/competition chooser. A positive result opens the leaderboard and a
    /// third result opens ranking. Any other result just closes the box.
    /// </summary>
    public IEnumerator coRank() {
        UIMCSMessageBox box = ((GameObject)Instantiate(Resources.Load("UI/panel leaderboard and competition message box"))).GetComponent<UIMCSMessageBox>();
        yield return StartCoroutine(box.show());
        // The result is copied before close() so the branch below does not depend on the box after
        // it is closed.
        UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT sel = box.dialogResult;
        box.close();
        if (sel == UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT.positive) {
            StartCoroutine(OpenLeaderboard());
        } else if (sel == UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT.third) {
			StartCoroutine (onRanking ());
        }
    }

    /// <summary>
    /// Event introduction flow. A positive result leads to the event detail box and a third result
    /// leads to the competition detail box. A negative result from either detail box starts this
    /// coroutine again as a separate coroutine, so a caller that yielded on the first run resumes
    /// without waiting for the repeated intro.
    /// </summary>
    public IEnumerator coEventIntro() {
        UIMCSMessageBox box = ((GameObject)Instantiate(Resources.Load("UI/panel event introduction message box"))).GetComponent<UIMCSMessageBox>();
        yield return StartCoroutine(box.show());
        UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT sel = box.dialogResult;
        box.close();
        if (sel == UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT.positive) {
            box = ((GameObject)Instantiate(Resources.Load("UI/panel event detail message box"))).GetComponent<UIMCSMessageBox>();
            yield return StartCoroutine(box.show());
            sel = box.dialogResult;
            box.close();
            if (sel == UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT.negative) {
                StartCoroutine(coEventIntro());
            }
        } else if (sel == UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT.third) //competition prize details
		{
            box = ((GameObject)Instantiate(Resources.Load("UI/panel competition detail message box"))).GetComponent<UIMCSMessageBox>();
            yield return StartCoroutine(box.show());
            sel = box.dialogResult;
            box.close();
            if (sel == UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT.negative) {
                StartCoroutine(coEventIntro());
            }
        }
    }

	/// <summary>
	/// If the ranking has not expired, a registered user gets the render page and anyone else gets
	/// the "rankmsg" notice. After expiry, the notice text is read from PlayerPrefs under
	/// "rankExpireMessage_" plus the current language code.
	/// </summary>
	IEnumerator onRanking(){
		if(compareDate())
		{
			if(WebviewManager.instance.isRegisterd)
			{
				WebviewManager.instance.openRenderPage();
			}else{
				UIMCSMessageBox messageBox = ((GameObject)Instantiate(Resources.Load("UI/panel no close button message box"))).GetComponent<UIMCSMessageBox>();
				messageBox.setText(null,TextManager.GetText("rankmsg")
				                   ,TextManager.GetText("DIALOG_OK")
				                   ,null);
				yield return StartCoroutine(messageBox.show());
				messageBox.close();
			}
		}else{
			UIMCSMessageBox messageBox = ((GameObject)Instantiate(Resources.Load("UI/panel no close button message box"))).GetComponent<UIMCSMessageBox>();
			messageBox.setText(null,PlayerPrefs.GetString("rankExpireMessage_"+TextManager.Lang)
			                   ,TextManager.GetText("DIALOG_OK")
			                   ,null);
			yield return StartCoroutine(messageBox.show());
			messageBox.close();
		}
	}
	
	/// <summary>
	/// Returns true while the stored "rankExpireDate" is now or later. The format expects year,
	/// month and day joined by literal "##", then a space, then hour, minute and second joined by
	/// literal "*". A null provider means the current culture is used. An absent or differently
	/// shaped value makes ParseExact throw.
	/// </summary>
	bool compareDate(){
		string format = "yyyy'##'MM'##'dd' 'HH'*'mm'*'ss";
		string rankExpireDate = PlayerPrefs.GetString ("rankExpireDate");
		DateTime endTime = DateTime.ParseExact (rankExpireDate, format, null);
		// Only a strictly earlier expiry counts as expired, so an expiry equal to the current time
		// still returns true.
		if(endTime.CompareTo(DateTime.Now) == -1)
		{
			return false;
		}else{
			return true;
		}
		
	}
	
	/// <summary>
	/// Private twin of coOpenLeaderboard, started by coRank.
	/// </summary>
	IEnumerator OpenLeaderboard(){
        if (WebviewManager.instance.isRegisterd)
        {
            WebviewManager.instance.openLeaderboard();
        }
        else
        {
            UIMCSMessageBox messageBox = ((GameObject)Instantiate(Resources.Load("UI/panel no close button message box"))).GetComponent<UIMCSMessageBox>();
            messageBox.setText(null, TextManager.GetText("rankmsg")
                               , TextManager.GetText("DIALOG_OK")
                               , null);
            yield return StartCoroutine(messageBox.show());
            messageBox.close();
        }
	}

    public IEnumerator coOpenAchievement()
    {
        UIMCSMessageBox p = BRANELORSysUtil.createUI<UIMCSMessageBox>("panel achievement list box");
        yield return StartCoroutine(p.show());
        p.close();
    }

    public IEnumerator coOpenTrophyList()
    {
        UIMCSMessageBox p = BRANELORSysUtil.createUI<UIMCSMessageBox>("panel trophy list box");
        yield return StartCoroutine(p.show());
        p.close();
    }

    public IEnumerator coOpenStarShop()
    {
        UIMCSMessageBox p = BRANELORSysUtil.createUI<UIMCSMessageBox>("panel star shop");
        yield return StartCoroutine(p.show());
        p.close();
    }

	/// <summary>
	/// Same check as OpenLeaderboard, exposed publicly for other callers.
	/// </summary>
	public IEnumerator coOpenLeaderboard()
	{
		if (WebviewManager.instance.isRegisterd)
		{
			WebviewManager.instance.openLeaderboard();
		}
		else
		{
			UIMCSMessageBox box = ((GameObject)Instantiate(Resources.Load("UI/panel no close button message box"))).GetComponent<UIMCSMessageBox>();
			box.setText(null, TextManager.GetText("rankmsg")
				, TextManager.GetText("DIALOG_OK")
				, null);
			yield return StartCoroutine(box.show());
			box.close();
		}
	}
}
