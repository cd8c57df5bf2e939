/*
 * Popup that lifts its panel depth on start. On close, if the toggle is checked, it stores a
 * deadline 24 hours ahead in PlayerPrefs, keyed by event_id.
 */
using System;
using UnityEngine;

public class InviteInfoWindowPopup : MonoBehaviour
{

    public static string  event_id = "1";
    public UIToggle chkDontShowToday;

    // Use this for initialization
	void Start ()
	{
	    NGUITools.AdjustDepth(gameObject,1000);
        NGUITools.NormalizePanelDepths(GameObject.FindWithTag("TAG_GUI_ROOT_ANCHOR"));
	}

    void Update()
    {
    }

    void onClose()
    {
        if(chkDontShowToday.value)
            setDontShowToday();

        Destroy(gameObject);
    }

	public void setDontShowToday(){
		DateTime endTime = DateTime.Now.AddSeconds(60*60*24);
		PlayerPrefs.SetString("INVITEINFO_OPEN_TIME_" + event_id, endTime.ToBinary().ToString());

		PlayerPrefs.Save();

		
	}
    public static bool needInviteInfoWindowOpen()
    {
		return false;
    }
}
