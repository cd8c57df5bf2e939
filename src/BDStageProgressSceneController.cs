/*
 * Runs the stage-selection screen. It keeps the device awake, and a back press starts the base
 * class's confirm-exit coroutine. Clicking a stage card stores that card's stage level and the
 * stage_progress mode, then loads level_room. The back button goes to home or back to the room,
 * depending on the previous game mode.
 */
using UnityEngine;

public class BDStageProgressSceneController : UIMCSBaseWin {
	public static BDStageProgressSceneController instance;
	public BDStageProgressSceneController(){}
	void Awake(){
		GameProgressManager mgr = GameProgressManager.GetInstance ();
		instance = this;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	void OnEnable(){
		base.OnEnable ();
	}
	
	void OnDisable(){
		base.OnDisable ();
	}

	protected override void HandleOnBackButtonPressed(){
		StartCoroutine(doConfirmExitDefault());
	}

    public override void Start(){
        base.Start();
    }

    void onClickStageCard(){
        BD_Card card = UIButton.current.GetComponentInParent<BD_Card>();

		BD_PlayerData.instance.allabex_level_room = card.stage_level;
		BD_GameModeManager.instance.game_mode = BD_GameModeManager.GAME_MODE.stage_progress;
		print(" BD_GameModeManager.instance.game_mode:" + BD_GameModeManager.instance.game_mode  );
		LoadSceneManager.LoadLevel("level_room");
	}

	private void onClickBackBtn(){
		// Any previous mode other than title or room leaves the click with no effect.
		if (BD_GameModeManager.instance.last_game_mode == BD_GameModeManager.GAME_MODE.title){
			LoadSceneManager.LoadLevel("home");
		}else if (BD_GameModeManager.instance.last_game_mode == BD_GameModeManager.GAME_MODE.room){
			BD_GameModeManager.instance.game_mode = BD_GameModeManager.GAME_MODE.room;
			// The room scene is entered with allabex_level_room, so it is set back from the
			// player's allabex_level, cast to int.
			BD_PlayerData.instance.allabex_level_room = (int)BD_PlayerData.instance.allabex_level;
			LoadSceneManager.LoadLevel("level_room");
		}
	}
}
