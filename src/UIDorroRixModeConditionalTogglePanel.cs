/*
 * Shows its GameObject at start only if the current game mode is listed in active_modes, and hides
 * it otherwise.
 */
using UnityEngine;

public class UIDorroRixModeConditionalTogglePanel : MonoBehaviour {

	public BD_GameModeManager.GAME_MODE[] active_modes;

	private void Start() {
		this.gameObject.SetActive(shouldShow());
	}

	private bool shouldShow() {
		foreach(var mode in active_modes) {
			if(mode==BD_GameModeManager.instance.game_mode)
				return true;
		}
		return false;
	}
}
