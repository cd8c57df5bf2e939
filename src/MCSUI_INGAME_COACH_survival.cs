/*
 * Matches when the SURVIVAL_PLAYED pref is unset and time_played % 5 == 3 (3, 8, 13…). On dismiss
 * it sets the pref and opens survival mode.
 */
using UnityEngine;
using System.Collections;

public class MCSUI_INGAME_COACH_survival : MCSUI_INGAME_COACH {
	public override bool isMatch(){
		bool battleVsFriend = OS_PlayerData.instance.playerExtra.recently_played_vs_uid != null
			&& OS_PlayerData.instance.playerExtra.recently_played_vs_uid != string.Empty;
		int timePlayed = GameProgressManager.GetInstance().User != null && GameProgressManager.GetInstance().User["time_played"] != null? 
			int.Parse( GameProgressManager.GetInstance().User["time_played"] as string ) : 0;
		bool played = OS_PlayerCoachManager.instance.getUserpref("SURVIVAL_PLAYED");
		if(!played && timePlayed > 0 && timePlayed % 5 == 3 ){ // this is actually beating
			return true;
		}
		return false;
	}
	
	public override IEnumerator onDismiss(){
		// The pref is set before the manager check, so the hint stops appearing even when survival
		// cannot be opened.
		OS_PlayerCoachManager.instance.setUserpref("SURVIVAL_PLAYED", true);
		if(KakaoLBManager.instance != null){
			KakaoLBManager.instance.openSurvival();
		}
		yield return null;
	}
}
