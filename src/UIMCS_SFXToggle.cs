/*
 * Keeps the sound-effects checkbox in sync with the stored preference in both directions.
 */
using UnityEngine;

public class UIMCS_SFXToggle : MonoBehaviour {


	public UIToggle checkbox;
	// Use this for initialization
	public void onToggle () {
		UserPrefsManager.setPrefSFX(UIToggle.current.value);
	}

	void OnEnable(){
		// Reloads the stored value each time the panel is shown.
		checkbox.value = UserPrefsManager.getOptionSFX();
	}
}
