/*
 * Trophy list UI. BD_TrophyListBox clears its child grid, then adds one BD_TrophyCell per
 * TrophyInfo from BD_TrophyManager, one per frame. In its own Start, each cell shows the on or off
 * icon according to whether the matching achievement is cleared, plus a localized name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using KGFUtils;

public class BD_TrophyCell : MonoBehaviour{
	public UISprite rewardIcon;
	public UILabel quest_key;

	public TrophyInfo trophyInfo;

	// Use this for initialization
	void Start () {
		BD_AchievementInfo achInfo = BD_AchievementManager.instance.getAchievementByTrophySeq(trophyInfo.trophy_seq);
		rewardIcon.spriteName=achInfo.isCleared()?trophyInfo.trophy_on:trophyInfo.trophy_off;
		// Reflection reads the field named achievementName_ plus the current language code. A
		// language with no such field makes GetField return null, and GetValue then throws.
		quest_key.text=(string) achInfo.GetType ().GetField("achievementName_"+TextManager.Lang).GetValue(achInfo);
	}
	
}

public class BD_TrophyListBox : MonoBehaviour {
	public BD_TrophyCell cellPrefab;


	// Use this for initialization
	IEnumerator Start () {
		UIGrid grid = GetComponentInChildren<UIGrid>();
		BRANELORSysUtil.deleteChildren<BD_TrophyCell>(grid.transform);
		foreach(TrophyInfo trinfo in BD_TrophyManager.instance.trophyInfos){
			BD_TrophyCell cell = BRANELORSysUtil.createCenteredChild<BD_TrophyCell>(grid.transform,cellPrefab.gameObject);
			// This is assigned right after the cell is created and before the cell's Start runs,
			// so Start sees it.
			cell.trophyInfo = trinfo			;
			grid.Reposition();
			yield return null;
		}
	}
}
