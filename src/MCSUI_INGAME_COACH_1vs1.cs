using UnityEngine;
using System.Collections;

/// <summary>
/// Suggests PvP to logged-in players whose last battle was not against a friend.
/// </summary>
public class MCSUI_INGAME_COACH_1vs1 : MCSUI_INGAME_COACH {

	public override bool isMatch(){
		bool battleVsFriend = OS_PlayerData.instance.playerExtra.recently_played_vs_uid != null
			&& OS_PlayerData.instance.playerExtra.recently_played_vs_uid != string.Empty;
		// time_played is a string that must parse as an int, or int.Parse throws; with no user or
		// no entry it counts as 0.
		int timePlayed = GameProgressManager.GetInstance().User != null && GameProgressManager.GetInstance().User["time_played"] != null? 
			int.Parse( GameProgressManager.GetInstance().User["time_played"] as string ) : 0;

		// Shows on plays 5, 18, 31, and so on (remainder 5 of 13). It is not marked as played, so
		// it repeats.
		if(!OS_GuestUserManager.instance.isGuestLogin && !battleVsFriend && timePlayed > 0 && timePlayed % 13 == 5 ){ // this is actually beating
			return true;
		}
		return false;
	}
	
	public override IEnumerator onDismiss(){
		if(KakaoLBManager.instance != null){
			KakaoLBManager.instance.openPvp();
		}
		yield return null;
	}
}
