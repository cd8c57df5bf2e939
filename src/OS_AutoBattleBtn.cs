/*
 * A toggle handler that plays a sound. When a commander exists, it broadcasts the toggle's new
 * value to auto-control listeners, and turning it on records the AUTO_BATTLE_INSTRUCTION coach
 * preference.
 */
using UnityEngine;
using System;

public class OS_AutoBattleBtn : MonoBehaviour {

	public static event Action<bool>	OnAutoControlModeUpdated;

	public void onToggleAutoBattle(){
		AudioController.Play("sfx_dialog_close_select");	
		
		if( OS_ForcesController.instance.commander != null ){
			if( OnAutoControlModeUpdated != null ){
				OnAutoControlModeUpdated( UIToggle.current.value );
			}
			if( UIToggle.current.value ){
				OS_PlayerCoachManager.instance.setUserpref( "AUTO_BATTLE_INSTRUCTION" , true );
			}
		}
	}
}
