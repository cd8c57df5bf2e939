/*
 * On request, raises the top bar's NGUI depth by 1000 so it draws above other panels, then
 * renormalizes panel depths under the GUI root anchor.
 */
using UnityEngine;

public class BRANELORTopBar : MonoBehaviour {
	public static BRANELORTopBar instance;
	void Awake(){
		instance = this;
	}
	
	public void showTopMost(){
		NGUITools.AdjustDepth(gameObject,1000);
		NGUITools.NormalizePanelDepths (GameObject.FindWithTag("TAG_GUI_ROOT_ANCHOR"));  
	}
}
