/*
 * Shows the player's ranking summary and fills the ranking scroll panel with the "all" category.
 * displayMyInfo writes the position and the scores formatted with AppConfig.kScoreFormat, then
 * reveals the info panel. The logout handler stays subscribed while the panel is enabled.
 */
using UnityEngine;
using System.Collections;

public class RankingPanelController : MonoBehaviour {
	
	public UIMCSScrollPanelRanking scrollPanel;
	public KKProfileImgLoader photoLoader;
	public UILabel lbl_myPosition;
	public UILabel lbl_score;
	public UILabel lbl_highscore;
	public UILabel lbl_level;
	public UIPanel pnlYourInfo;

	public void OnEnable(){
		KakaoManager.OnLogout+=onLogout;	
	}
	
	public void OnDisable(){
		KakaoManager.OnLogout-=onLogout;	
	}
	
	public void displayMyInfo(int position, BRANELORSocialUser ku){	
		lbl_myPosition.text=position.ToString();
		lbl_score.text=ku.score.ToString(AppConfig.kScoreFormat);
		lbl_highscore.text=ku.highscore.ToString(AppConfig.kScoreFormat);
		// The level comes from OS_Player, not from the user passed in.
		lbl_level.text=OS_Player.instance.level.ToString();
		pnlYourInfo.gameObject.SetActive(true);
	}
	
	public IEnumerator showRanking(){		
		yield return StartCoroutine(scrollPanel.coFillGrids(UI_RankingCategoryTab.RANKING_CATEGORY.all));
	}
	
	public void onLogout(){
	}
	
	void onNeedUpdateContents(){
		
	}
	
	
	void onClickGameReady(){
		KKHomeManager.instance.doGameReady();
	}
}
