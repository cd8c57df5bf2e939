using UnityEngine;

public class TicketSendBtnEnableControl : MonoBehaviour {

	public UICheckbox cb;
	public GameObject planeChar;
	// Use this for initialization
	void Start () {
		// When ticket presents are set to "0" for this OS, or the build is not the live version,
		// hides the checkbox and moves planeChar 53 units right.
		if(GameProgressManager.GetInstance().enable_ticket_present[BRANELORSysUtil.getOS()].ToString().Equals("0") ||
		   !GameProgressManager.GetInstance().isLivedVersion()
		   ){
			cb.gameObject.SetActive(false);
			planeChar.transform.localPosition += Vector3.right * 53.0f;
		}
	}

}
