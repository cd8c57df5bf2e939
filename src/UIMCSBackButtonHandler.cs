using System;
using UnityEngine;

/// <summary>
/// Turns the Android back button into one static event that open windows listen to.
/// </summary>
public class UIMCSBackButtonHandler : MonoBehaviour {

	public static event Action OnBackButtonPressed;

	void Update() {
		// The back button reaches Unity as the Escape key, once per press.
		if(Input.GetKeyDown(KeyCode.Escape)) {
			if(OnBackButtonPressed != null) {
				OnBackButtonPressed();
			}
		}
	}
}
