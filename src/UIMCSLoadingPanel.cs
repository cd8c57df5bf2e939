/*
 * Loading overlay kept in a static instance; the most recently woken panel wins. On Start it moves
 * under the tagged GUI root, or else under the UI camera's first child. It then resets its scale
 * and position and raises its depth by 1000 so it draws above other UI.
 */
using UnityEngine;

public class UIMCSLoadingPanel : MonoBehaviour {
	public static UIMCSLoadingPanel instance;

	void Awake() {
		instance = this;
	}

	public void Start() {

		GameObject g = GameObject.FindGameObjectWithTag("TAG_GUI_ROOT_ANCHOR");
		Transform guiRoot;
		if(g != null) {
			guiRoot = g.transform;
		} else {
			guiRoot = UICamera.mainCamera.transform.GetChild(0);	
		}
		
					
		transform.parent = guiRoot;
		transform.localScale = Vector3.one;
		transform.localPosition = Vector3.zero;
		NGUITools.AdjustDepth( gameObject, 1000 );
		
		NGUITools.NormalizePanelDepths( g );

	}
	
}
