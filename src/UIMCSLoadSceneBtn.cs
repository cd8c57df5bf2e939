/*
 * Button that loads the scene named in nextScene, optionally setting the game mode first. Awake
 * points the required UIButtonMessage at onClickLoadBtn on this same object, so a click runs that
 * coroutine.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(UIButtonMessage))]
public class UIMCSLoadSceneBtn : MonoBehaviour {
	public string nextScene;

	[System.Runtime.InteropServices.DllImport ("__Internal")]
	private static extern int checkNativeCamera();		
	
	[SerializeField]
	private BD_GameModeManager.GAME_MODE game_mode;
	
	void Awake() {		
		UIButtonMessage btn = GetComponent<UIButtonMessage>();
		btn.target = gameObject;
		btn.functionName = "onClickLoadBtn";
	}
	
	IEnumerator onClickLoadBtn() {
		// Resets the time scale to normal, so the next scene does not start paused or slowed.
		Time.timeScale = 1f;
		// GAME_MODE.none means the current game mode is kept.
		if(game_mode!=BD_GameModeManager.GAME_MODE.none) {
			BD_GameModeManager.instance.game_mode = game_mode;
		}

		if( nextScene.Equals( "level_stage_progress" ) ) {
			BD_GameModeManager.instance.last_game_mode = BD_GameModeManager.GAME_MODE.room;
		}
		
		// The photo scene is routed through CheckPermission, which loads the same scene.
		if( nextScene.Equals( "level_take_photo" ) ) {
			CheckPermission();	
		}
		else {
			LoadSceneManager.LoadLevel( nextScene );
		}
		yield return null;
	}

	public void CheckPermission () {		
		LoadSceneManager.LoadLevel( nextScene );	
	}
}
