/*
 * Base behaviour for UI windows. On Awake it can spawn a singleton loader prefab, and on Start it
 * either starts the stage music for the active level or stops music. While the window is enabled,
 * the back-button event goes to a handler that subclasses override. Subclasses can run
 * doConfirmExitDefault to ask the player before the application quits.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Base UI handling for all windows (until splash screen stuff)
/// </summary>
public class UIMCSBaseWin : MonoBehaviour {
	//====================================================================================================
	#region DECLARATIONS
	//====================================================================================================

	public GameObject singletonLoaderPerfab;
	public string sceneBGM;

	#endregion
	//====================================================================================================
	#region FUNCTIONS
	//====================================================================================================

	public void OnEnable() {
		// Subscribed in OnEnable and removed in OnDisable, so only enabled windows react to the
		// back button and a destroyed window leaves no handler behind.
		UIMCSBackButtonHandler.OnBackButtonPressed += HandleOnBackButtonPressed;
	}
	public void OnDisable() {
		UIMCSBackButtonHandler.OnBackButtonPressed -= HandleOnBackButtonPressed;
	}

	public virtual void Awake() {
		if(singletonLoaderPerfab!=null) {
			Instantiate(singletonLoaderPerfab);
		}
	}

	public virtual void Start() {
		// Only whether sceneBGM is set matters; the track name comes from the active level.
		if(sceneBGM!=null && !sceneBGM.Equals(string.Empty)) {
			// The level is padded to two digits, so level 3 gives "bgm_stage_03" and level 12
			// gives "bgm_stage_12".
			string bgm_name = string.Format("bgm_stage_{0:00}", int.Parse(BD_PlayerData.instance.getActiveLevel().ToString()));
			// The track starts only when nothing is playing or a different track is playing, so
			// windows of the same level keep the music running.
			if(AudioController.GetCurrentMusic()==null || !AudioController.GetCurrentMusic().audioID.Equals(bgm_name)) {
				print("**************************************");
				print("AudioController.GetCurrentMusic():" + AudioController.GetCurrentMusic());
				if(AudioController.GetCurrentMusic()!=null)
					print(AudioController.GetCurrentMusic().audioID);
				print(bgm_name);
				print("playing :" + bgm_name);
				AudioController.PlayMusic(bgm_name);
			}
		}
		else {
			print ("StopMusic");
			AudioController.StopMusic();
		}
	}

	protected virtual void HandleOnBackButtonPressed() {
	}
	
	protected IEnumerator doConfirmExitDefault() {
		print("doConfirmExitDefault");
		//############################
		//## Exit game confirm popup
		//############################
		UIMCSMessageBox exitWin = BRANELORSysUtil.createUI<UIMCSMessageBox>("panel confirm exit game");
		
		yield return StartCoroutine(exitWin.show());
		// The result is read before the box is closed.
		UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT selectedBtn = exitWin.dialogResult;
		exitWin.close();

		if(selectedBtn==UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT.positive) {
			Debug.Log("quit application");
			// On confirm, it waits one frame and then 0.25 s before quitting.
			yield return null;
			yield return new WaitForSeconds(0.25f);
			Application.Quit();
		}
		
		yield return null;
	}

	public void openInventory() {
		BD_GameModeManager.instance.last_game_mode = BD_GameModeManager.GAME_MODE.title;
		LoadSceneManager.LoadLevel("level_stage_progress");
	}

	#endregion
}
