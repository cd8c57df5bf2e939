/*
 * Shows a hint on a spawn button whose unit is still locked, when the UNIT_LOCKED_INSTRUCTION pref
 * is unset and time_played % 10 == 3 (3, 13, 23…). Dismissing records the pref, so the hint
 * appears only once.
 */
using UnityEngine;
using System.Collections;

public class MCSUI_INGAME_COACH_LockedUnit : MCSUI_INGAME_COACH {
	public override bool isMatch(){
		int timePlayed = GameProgressManager.GetInstance() != null && GameProgressManager.GetInstance().User != null && GameProgressManager.GetInstance().User["time_played"] != null ?
			int.Parse( GameProgressManager.GetInstance().User["time_played"] as string ) : 0;
		
		// Needs an OS_SpawnButton on the same object.
		OS_SpawnButton sb = GetComponent<OS_SpawnButton>();
		
		bool played = OS_PlayerCoachManager.instance.getUserpref("UNIT_LOCKED_INSTRUCTION");
		if(!played && ! sb.isUnitUnLocked() && timePlayed > 0 && timePlayed % 10 == 3 ){ // this is actually beating
			return true;
		}
		return false;
	}
	
	public override IEnumerator onDismiss(){
		OS_PlayerCoachManager.instance.setUserpref("UNIT_LOCKED_INSTRUCTION", true);
		yield return null;
	}
}
