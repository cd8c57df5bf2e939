/*
 * Keeps one object alive across scene loads to manage play-reminder notifications and an update
 * prompt. Awake clears pending reminders and starts a coroutine that fetches a server version
 * string. If that string differs from the client version, an OK/Cancel alert appears three seconds
 * later, and OK opens the configured app URL. Pausing or quitting schedules four reminders, and
 * resuming cancels them.
 */
using UnityEngine;
using System.Collections;
using System;

public class DorroRixObserver : MonoBehaviour {

	void Awake() {
		// The lookup is by type name, which Awake then assigns, so an instance created on a later
		// scene load finds the first one and destroys its own object.
		if (GameObject.Find(GetType().ToString()) != null) {			
			Destroy(gameObject);
		}
		
		gameObject.name = GetType().ToString();
		DontDestroyOnLoad(this);

		cancelPlayInvitationNoti();
        doAskReview();
        StartCoroutine(doCheckNewVer());
	}

    void OnEnable()
    {
        EtceteraAndroidManager.alertButtonClickedEvent += alertButtonClickedEvent;
    }
    
    void OnDisable()
    {
        EtceteraAndroidManager.alertButtonClickedEvent -= alertButtonClickedEvent;
    }

    void doAskReview()
    {
        print("review check");
    }


    IEnumerator doCheckNewVer()
    {
        string verURL = AppConfig.remoteNoticeURL+"/"+AppConfig.kVerPage;
        string thisAppVer = OS_ClientVersion.instance.ClientVersion;
        string serverVer = "0";


        using (WWW www = new WWW(verURL))
        {
            yield return www;

            // On a network error the coroutine ends quietly and no prompt is shown.
            if (www.error != null)
            {
                yield break;

            }
            else
            {
                serverVer = www.text;
            }
        }

        // Any string difference prompts, not only a newer server version: client 1.2 against
        // server 1.10 also prompts.
        if(thisAppVer.Equals(serverVer) == false)
        {
            yield return new WaitForSeconds(3f);
            EtceteraAndroid.showAlert(TextManager.GetText("UPDATE_TITLE"), TextManager.GetText("UPDATE_BODY"), "OK", "Cancel");
        }
        
        

    }

    private void alertButtonClickedEvent(string positiveButton)
    {
        Debug.Log("alertButtonClickedEvent: " + positiveButton);
        // This compares against the OK label passed to showAlert above.
        if(positiveButton.Equals("OK"))
        {
            Application.OpenURL(AppConfig.kThisAppURL);
        }
        
    }


	void OnApplicationPause(bool pause) { 
		if (pause) {
            registerPlayInvitationNoti ();
		} else {
			cancelPlayInvitationNoti();
		}
	}


	void OnApplicationQuit(){
		registerPlayInvitationNoti ();
	}

	private void registerPlayInvitationNoti() {
		// Cancels any earlier set first, so each pause or quit restarts the schedule from now.
		cancelPlayInvitationNoti ();
		
		// Request codes base+1 to base+4 match the four cancelAlarm calls, and the reminders fall
		// 1, 3, 7 and 15 days out.
		BRANELORSysUtil.scheduleLocalNotification ( AppConfig.kReqCode_GENERAL_NOTI + 1, TextManager.GetText("PLAY_INVITATION_01"), DateTime.Now.AddDays(1), "play_invitation" );
		BRANELORSysUtil.scheduleLocalNotification ( AppConfig.kReqCode_GENERAL_NOTI + 2, TextManager.GetText("PLAY_INVITATION_03"), DateTime.Now.AddDays(3), "play_invitation" );
		BRANELORSysUtil.scheduleLocalNotification ( AppConfig.kReqCode_GENERAL_NOTI + 3, TextManager.GetText("PLAY_INVITATION_07"), DateTime.Now.AddDays(7), "play_invitation" );
		BRANELORSysUtil.scheduleLocalNotification ( AppConfig.kReqCode_GENERAL_NOTI + 4, TextManager.GetText("PLAY_INVITATION_15"), DateTime.Now.AddDays(15), "play_invitation" );
	}

	
	public void cancelPlayInvitationNoti() {
		GameGovernor.cancelAlarm (AppConfig.kReqCode_GENERAL_NOTI + 1);
		GameGovernor.cancelAlarm (AppConfig.kReqCode_GENERAL_NOTI + 2);
		GameGovernor.cancelAlarm (AppConfig.kReqCode_GENERAL_NOTI + 3);
		GameGovernor.cancelAlarm (AppConfig.kReqCode_GENERAL_NOTI + 4);
	}
}
