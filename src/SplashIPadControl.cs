/*
 * Applies the scale and position set in the editor only when the device is an iPad.
 */
using UnityEngine;

public class SplashIPadControl : MonoBehaviour {
	
	public Vector3 targetScale;
	public Vector3 targetPosition;
	
	// Use this for initialization
	void Start () {
		
		if(BRANELORSysUtil.isIdiomIpad()){
			this.transform.localScale = targetScale;
			this.transform.localPosition = targetPosition;
		}
		
	}
}
