/*
 * Keeps the background-music checkbox in sync with the stored preference in both directions.
 */
using UnityEngine;

public class UIMCS_BGMToggle : MonoBehaviour {

	public UIToggle checkbox;
	// Use this for initialization
	public void onToggle () {
		UserPrefsManager.setPrefBGM(UIToggle.current.value);
	}

	void OnEnable(){
		// Reloads the stored value each time the panel is shown.
		checkbox.value = UserPrefsManager.getOptionBGM();
	}
}
