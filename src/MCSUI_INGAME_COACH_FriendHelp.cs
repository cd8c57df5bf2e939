/*
 * Runs its own hint half a second after Start. It matches for non-guest users while the
 * FIREND_HELP pref is unset and time_played % 5 == 2 (2, 7, 12…). Dismissing sets the pref, so the
 * hint appears once, then triggers the parent panel's friend spawn.
 */
using UnityEngine;
using System.Collections;

public class MCSUI_INGAME_COACH_FriendHelp : MCSUI_INGAME_COACH {
	IEnumerator Start () {
		yield return new WaitForSeconds(0.5f);
		yield return StartCoroutine(doCoach());
	}
	
	public override bool isMatch(){
		bool battleVsFriend = OS_PlayerData.instance.playerExtra.recently_played_vs_uid != null
		   && OS_PlayerData.instance.playerExtra.recently_played_vs_uid != string.Empty;
		int timePlayed = GameProgressManager.GetInstance().User != null && GameProgressManager.GetInstance().User["time_played"] != null? 
			int.Parse( GameProgressManager.GetInstance().User["time_played"] as string ) : 0;
		bool played = OS_PlayerCoachManager.instance.getUserpref("FIREND_HELP");
		if(!OS_GuestUserManager.instance.isGuestLogin && !played && timePlayed > 0 && timePlayed % 5 == 2 ){ // this is actually beating
			return true;
		}
		return false;
	}
	
	public override IEnumerator onDismiss(){
		OS_PlayerCoachManager.instance.setUserpref("FIREND_HELP", true);
		// Needs an OS_UI_PanelFriendHelp on this object or a parent.
		GetComponentInParent<OS_UI_PanelFriendHelp>().onClickSpawnFriend();
		yield return null;
	}
}
