/*
 * Shows one daily quest's localized title, cleared mark and star reward.
 */
using UnityEngine;

public class BD_DailyQuestCell : MonoBehaviour {

	public UILabel lblQuestTitle;
	public UISprite spriteCleared;
	public UILabel lblRewardCnt;
	public BD_DailyQuestInfo questInfo;
	// Use this for initialization
	void Start () {
		// Reads the title by reflection from the field named "questName_" plus the language code,
		// e.g. "questName_en"; questInfo must be assigned before Start.
		lblQuestTitle.text = (string)questInfo.GetType().GetField("questName_"+TextManager.Lang).GetValue(questInfo);
		spriteCleared.gameObject.SetActive(questInfo.isCleared());
		lblRewardCnt.text = questInfo.rewardStarCount.ToString(AppConfig.kScoreFormat);
	}
	
}
