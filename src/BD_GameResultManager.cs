/*
 * Records how a round ended by listening to the game controller's static time-up and life-empty
 * events, keeping a clear or fail result and a rank in the shared instance. On time-up the rank
 * starts at the number of lives left, loses one step for each accuracy threshold missed at the
 * chosen difficulty, then is clamped to 1–3.
 */
using UnityEngine;using System.Collections;

public class BD_GameResultManager : MonoBehaviour {
	public static BD_GameResultManager instance;
	public enum GAME_RESULT {
		clear, fail
	}
	public GAME_RESULT gameResult;

	public int clear_rank=0;
	
	// Use this for initialization
	void Awake(){
		instance = this;
	}


	void OnEnable(){
		BDGameController.OnTimeUp += BDGameController_OnTimeUp;
		BDGameController.OnLifeEmpty += BDGameController_OnLifeEmpty;

	}

	void BDGameController_OnLifeEmpty (){
		instance.gameResult = GAME_RESULT.fail;
		instance.clear_rank = 0;
	}

	void BDGameController_OnTimeUp (){
		instance.gameResult = GAME_RESULT.clear;
		instance.clear_rank = BDGameController.instance.lifePanel.life;

		float acc = (float)BDGameController.instance.hitEnemiesCnt / (float)BDGameController.instance.spawnedEnemiesCnt ;

		// Example: on easy with 3 lives left and accuracy 0.5, the rank drops below 0.8 but not
		// below 0.4, giving 3 - 1 = 2.
		if(BD_LevelManager.instance.difficulty == BD_LevelManager.DIFFICULITY.easy){

			if(acc < 0.8f){
				clear_rank--;
			}
			if(acc <0.4f){
				clear_rank--;
			}
		}else if(BD_LevelManager.instance.difficulty == BD_LevelManager.DIFFICULITY.normal){

			if(acc < 0.7f){
				clear_rank--;
			}
			if(acc <0.35f){
				clear_rank--;
			}
		}else if(BD_LevelManager.instance.difficulty == BD_LevelManager.DIFFICULITY.hard){
			if(acc < 0.6f){
				clear_rank--;
			}
			if(acc <0.3f){
				clear_rank--;
			}
		}

		// The clamp keeps a clear at 1 star or more, even after both deductions.
		clear_rank = Mathf.Clamp(clear_rank, 1, 3);
	}

	void OnDisable(){
		BDGameController.OnTimeUp -= BDGameController_OnTimeUp;
		BDGameController.OnLifeEmpty -= BDGameController_OnLifeEmpty;
	}
}
