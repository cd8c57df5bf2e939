/*
 * Keeps a level progress bar in sync with BD_PlayerData, refreshing the slider, the level and
 * progress labels and the trophy sprite on start and after each feed, successful share or level-up
 * event. Below full level the bar shows feedStars against the current level's entry in starLevels.
 * At full level it shows unlocked trophy achievements out of the total.
 */
using UnityEngine;
using System.Collections;

public class BD_LevelProgress : MonoBehaviour {
	public UISlider slider ;
	public UILabel lblProgress ;
	public UILabel lblLevel ;
	public UISprite trophy ;

	private void OnEnable(){
		BRANELORWechatManager.OnWechatShareSucceeded += BRANELORWechatManager_OnWechatShareSucceeded ;
		BD_StarCoinShooter.OnFeedStarCoin += BD_StarCoinShooter_OnFeedStarCoin ;
		BD_PlayerData.OnLevelUp += BD_PlayerData_OnLevelUp ;
	}

	private void OnDisable(){
		BRANELORWechatManager.OnWechatShareSucceeded -= BRANELORWechatManager_OnWechatShareSucceeded ;
		BD_StarCoinShooter.OnFeedStarCoin -= BD_StarCoinShooter_OnFeedStarCoin ;
		BD_PlayerData.OnLevelUp -= BD_PlayerData_OnLevelUp ;
	}

	void BD_StarCoinShooter_OnFeedStarCoin ()
	{
		StartCoroutine(updateSlider(true)) ;
	}

	void BRANELORWechatManager_OnWechatShareSucceeded ()
	{
		StartCoroutine(updateSlider(true)) ;
	}

	// Use this for initialization
	void Start () {
		StartCoroutine(updateSlider(false)) ;
		trophy.gameObject.SetActive(BD_PlayerData.instance.isFullUp()) ;
	}

	IEnumerator updateSlider(bool waitForFrameEnd){
		trophy.gameObject.SetActive(BD_PlayerData.instance.isFullUp()) ;
		if(waitForFrameEnd){
			// Waiting one frame lets other handlers of the same event, such as BD_PlayerData's
			// feed handler, update feedStars and the level before they are read here.
			yield return null ;
		}
		int currentLevel = (int)BD_PlayerData.instance.allabex_level ;
		if(BD_PlayerData.instance.isFullUp()){
			int trophyCnt = BD_AchievementManager.instance.getTrophyQuestCnt() ;
			int trophyUnlockedCnt = BD_AchievementManager.instance.getTrophyUnlockedCnt() ;
			slider.value = (float)trophyUnlockedCnt/(float)trophyCnt ;
			lblLevel.text = currentLevel.ToString() ;
			lblProgress.text = string.Format("{0}/{1}",trophyUnlockedCnt,trophyCnt) ;
		}else{
			// currentLevel indexes the next threshold: with thresholds 0, 10, 30 and 15 fed stars,
			// the level is 2 and the bar reads 15/30, or 0.5.
			slider.value = (float)(int)BD_PlayerData.instance.feedStars/(float)(int)BD_PlayerData.instance.starLevels[currentLevel] ;
			lblProgress.text = string.Format("{0}/{1}",BD_PlayerData.instance.feedStars,BD_PlayerData.instance.starLevels[currentLevel]) ;
			lblLevel.text = currentLevel.ToString() ;
		}
	}

	void BD_PlayerData_OnLevelUp ()
	{
		StartCoroutine(updateSlider(true)) ;
	}
}
