/*
 * isMatch always returns false, so doCoach never shows this hint or reaches its onDismiss, which
 * would open the invite menu and set INVITE_FRIEND_FOR_REWARD.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MCSUI_INGAME_COACH_OneCommanderOnly : MCSUI_INGAME_COACH {

	public override bool isMatch(){
		return false;
	}
	
	public override IEnumerator onDismiss(){
		KakaoLBManager.instance.onMenuStripInvite();
		OS_PlayerCoachManager.instance.setUserpref("INVITE_FRIEND_FOR_REWARD", true);
		yield return null;
	}
}
