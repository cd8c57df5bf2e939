/*
 * Matches a hint when the AUTO_BATTLE_INSTRUCTION pref is unset and time_played ends in 1 (1, 11,
 * 21…). On dismiss it switches on the first UIToggle among the children.
 */
using UnityEngine;
using System.Collections;

public class MCSUI_INGAME_COACH_AutoBattle : MCSUI_INGAME_COACH {
	public override bool isMatch(){
		// time_played must parse as an int or int.Parse throws; a missing value counts as 0, which
		// fails the > 0 test.
		int timePlayed = GameProgressManager.GetInstance() != null && GameProgressManager.GetInstance().User != null && GameProgressManager.GetInstance().User["time_played"] != null ?
			int.Parse( GameProgressManager.GetInstance().User["time_played"] as string ) : 0;
		
		bool played = OS_PlayerCoachManager.instance.getUserpref("AUTO_BATTLE_INSTRUCTION");
		if(!played && timePlayed > 0 && timePlayed % 10 == 1 ){ // this is actually beating
			return true;
		}
		return false;
	}
	
	public override IEnumerator onDismiss(){
		GetComponentInChildren<UIToggle>().Set(true);
		yield return null;
	}
}
