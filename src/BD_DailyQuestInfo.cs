/*
 * One daily quest's type, optional match value, target count, progress, star reward and localized
 * names.
 */
using UnityEngine;

[System.Serializable]
public class BD_DailyQuestInfo {

	public string quest_key;
	public BD_DailyQuestManager.QUEST_TYPE type;
	public int quest_info_val;

	public int val;
	public BRANELORDailyPersistentInt achieved;

	public int rewardStarCount;
	public string questName_en;
	public string questName_cn;
	public string questName_hk;


	public bool isCleared()
	{
		// Cleared once progress reaches the target: val 3, achieved 3 is cleared.
		return val <= achieved.val;
	}
}
