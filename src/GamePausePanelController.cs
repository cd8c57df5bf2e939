using System;
using UnityEngine;

/// <summary>
/// The pause window's quit button: tells the game the player gave up, then closes the window.
/// </summary>
public class GamePausePanelController : MonoBehaviour
{
	public static event Action OnGamePauseGameQuit;

	public void onClickGameQuit()
	{
		AudioController.Play("sfx_gui_click");
		if (OnGamePauseGameQuit != null)
		{
			OnGamePauseGameQuit();
		}
		base.GetComponent<UIMCSMessageBox>().cancelDialog();
	}
}
