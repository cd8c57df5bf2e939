using UnityEngine;

public class CyronexBtnControl : MonoBehaviour {


	// Use this for initialization
	void Start () {
		// The button is hidden when the external app cannot be opened on this device.
		if(!BRANELORSysUtil.canOpenCyronexApp()){
			gameObject.SetActive(false);
		}
	}

	
}
