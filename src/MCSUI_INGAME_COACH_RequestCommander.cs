/*
 * Matches when the REQUEST_COMMANDER_INSTRUCTION pref is unset and time_played % 10 == 2 (2, 12,
 * 22…). On dismiss it toggles the invite-request panel above this object.
 */
using UnityEngine;
using System.Collections;

public class MCSUI_INGAME_COACH_RequestCommander : MCSUI_INGAME_COACH {
	public override bool isMatch(){
		// A missing time_played counts as 0.
		int timePlayed = GameProgressManager.GetInstance() != null && GameProgressManager.GetInstance().User != null && GameProgressManager.GetInstance().User["time_played"] != null ?
			int.Parse( GameProgressManager.GetInstance().User["time_played"] as string ) : 0;

		bool played = OS_PlayerCoachManager.instance.getUserpref("REQUEST_COMMANDER_INSTRUCTION");
		if(!played && timePlayed > 0 && timePlayed % 10 == 2 ){ // this is actually beating
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Needs an OS_UI_InviteRequestPanel on this object or a parent.
	/// </summary>
	public override IEnumerator onDismiss(){
		GetComponentInParent<OS_UI_InviteRequestPanel>().toggle();
		yield return null;
	}
}
