using UnityEngine;

/// <summary>
/// A panel shown while toggled on and hidden while off, e.g. the highlight of a selected cell.
/// </summary>
public class UIMCS_TogglablePanel : MonoBehaviour {

	public void SetToggle(bool on) {
		gameObject.SetActive(on);
	}
}
