/*
 * Keeps a static instance set in Awake, a fighter id, and seven stat upgrade keys.
 */
using UnityEngine;

public class UIMCSStatUpgradeMessageBox : UIMCSMessageBox {
	
	public static UIMCSStatUpgradeMessageBox instance;
	
	public int fighter_id;

	public enum STAT_UPGRADE_KEY { attack, sonicrush, final_score, item_duration, hp, missle_defence, speed };
	
	void Awake(){
		instance = this;
	}


}
