/*
 * Coaches a player whose primary commander has special_level 0, on plays where time_played % 10 ==
 * 4 (4, 14, 24…). A primary commander that cannot be found counts as no match. On dismiss it opens
 * the character property window, if the manager instance exists.
 */
using UnityEngine;
using System.Collections;

public class MCSUI_INGAME_COACH_CommanderSpecialLevelZero : MCSUI_INGAME_COACH {
	public override bool isMatch(){
		int timePlayed = null != GameProgressManager.GetInstance() && null != GameProgressManager.GetInstance().User && null != GameProgressManager.GetInstance().User["time_played"] ?
		int.Parse( GameProgressManager.GetInstance().User["time_played"] as string ) : 0;

		bool isSpecialLevelZero = false;
		if(OS_PlayerData.instance.getCommander(OS_PlayerData.instance.primaryCommander) != null){
			isSpecialLevelZero = OS_PlayerData.instance.getCommander(OS_PlayerData.instance.primaryCommander).special_level == 0 ;
		}

		// No pref is checked or set, so the hint can repeat every tenth play while the level stays
		// 0.
		if(isSpecialLevelZero && timePlayed > 0 && timePlayed % 10 == 4 ){ // this is actually beating
			return true;
		}
		return false;
	}
	
	public override IEnumerator onDismiss(){
		if(KakaoLBManager.instance != null){
			KakaoLBManager.instance.onPlayerPropWindow_chars();
		}
		yield return null;
	}
}
