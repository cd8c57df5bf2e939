/*
 * Coaches a player who owns one unit type, fewer than seven units in total and no upgraded stats,
 * on plays where time_played % 10 == 3. On dismiss it opens the units property window, if the
 * manager instance exists.
 */
using UnityEngine;
using System.Collections;

public class MCSUI_INGAME_COACH_UnitCntTooSmall : MCSUI_INGAME_COACH {
	public override bool isMatch(){
		
		int timePlayed = GameProgressManager.GetInstance().User != null && GameProgressManager.GetInstance().User["time_played"] != null? 
			int.Parse( GameProgressManager.GetInstance().User["time_played"] as string ) : 0;
		
		// The number of unit types is the number of inventory entries.
		int unitTypesCnt = OS_PlayerData.instance.inventoryUnits.Length;
		int unitCnt = 0;
		bool hasUpgradedUnit = false;
		// Sums unit_count over all entries; any nonzero value among the five level fields marks
		// the unit as upgraded. Example: one entry with count 5, all levels 0 and time_played 13
		// passes every test.
		foreach(OS_PD_UnitLevel ul in OS_PlayerData.instance.inventoryUnits){
			unitCnt += (int)ul.unit_count;
			
			if(ul.unit_level.aAttackPowerLevel != 0 ||
				ul.unit_level.aAttackRangeLevel != 0 ||
				ul.unit_level.aDeffenseLevel != 0	 ||
				ul.unit_level.aFireSpeedLevel != 0	 ||
				ul.unit_level.aMovingSpeedLevel != 0	
			){
				hasUpgradedUnit = true;
			}
		}
		
		if(!hasUpgradedUnit && unitCnt < 7 && unitTypesCnt==1 && timePlayed > 0 && timePlayed % 10 == 3 ){ // this is actually beating
			return true;
		}
		return false;
	}
	
	public override IEnumerator onDismiss(){
		if(KakaoLBManager.instance != null){
			KakaoLBManager.instance.onPlayerPropWindow_units();
		}
		
		yield return null;
	}
}
