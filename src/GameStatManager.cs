using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Keeps small game-wide state from the server: the current tournament round and when it ends, the
/// free spin's recharge time, the stock of items, and the unlock checks on player progress.
/// </summary>
public class GameStatManager : MonoBehaviour {
	public static GameStatManager instance;

	static string k_local_tournament_seq = "DF_LOCAL_TOURNAMENT_SEQ";

	// The free spin is available again at this time; MinValue means it is available now.
	static DateTime spinChargeNextTime = DateTime.MinValue;

	public DateTime TournamentEnd { get; private set; }

	void Awake() {
		instance = this;
	}

	/// <summary>
	/// The round the ranking boards last reported, kept across runs.
	/// </summary>
	public static int getLocalTournamentSeq() {
		return PlayerPrefs.GetInt(k_local_tournament_seq, 0);
	}

	public void setTournamentEnd(DateTime end, int tournamentSeq) {
		TournamentEnd = end;
		PlayerPrefs.SetInt(k_local_tournament_seq, tournamentSeq);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// How many of an item (by its item id, e.g. thunder_strike) the player holds.
	/// </summary>
	public static int get_item_inStockCount(string item_id) {
		Hashtable items = GameProgressManager.GetInstance().Items;
		if(items == null || items[item_id] == null)
			return 0;
		return BRANELORSysUtil.toInt(items[item_id].ToString());
	}

	/// <summary>
	/// "spin_charge_after" in the money section is the seconds until the free spin is back; without it
	/// the recharge time is left as it was.
	/// </summary>
	public static void syncSpinChargeNextTime(Hashtable money) {
		if(money == null || money["spin_charge_after"] == null)
			return;
		int sec = BRANELORSysUtil.toInt(money["spin_charge_after"].ToString());
		spinChargeNextTime = sec > 0 ? DateTime.Now.AddSeconds(sec) : DateTime.MinValue;
	}

	/// <summary>
	/// True while the free spin is still recharging.
	/// </summary>
	public bool needUpdateSpinChageRemaingTime() {
		return (spinChargeNextTime - DateTime.Now).TotalSeconds > 0;
	}

	/// <summary>
	/// The spin's answer carries the new money totals and the next recharge time.
	/// </summary>
	public void onSpinResultArrived(Hashtable money) {
		syncSpinChargeNextTime(money);
		if(KKHomeManager.instance != null)
			KKHomeManager.instance.syncMoney(money);
	}

	public bool isUnlocked(GameProgressManager.UNLOCK_CONDITION condition, int value) {
		GameProgressManager gpm = GameProgressManager.GetInstance();
		switch(condition) {
		case GameProgressManager.UNLOCK_CONDITION.none:
			return true;
		case GameProgressManager.UNLOCK_CONDITION.total_playtime:
			return gpm.getTotalPlayTime() >= value;
		case GameProgressManager.UNLOCK_CONDITION.has_char:
			return OS_PlayerData.instance != null && OS_PlayerData.instance.inventoryCommanders != null && OS_PlayerData.instance.inventoryCommanders.Length >= value;
		case GameProgressManager.UNLOCK_CONDITION.has_char_level:
			if(OS_PlayerData.instance == null || OS_PlayerData.instance.inventoryCommanders == null)
				return false;
			foreach(OS_PD_CommanderInfo c in OS_PlayerData.instance.inventoryCommanders) {
				if(OS_CommanderDB.instance.getCommanderLevel(c.commander_id, c.exp) >= value)
					return true;
			}
			return false;
		case GameProgressManager.UNLOCK_CONDITION.exp:
			return OS_PlayerData.instance != null && OS_PlayerData.instance.playerLevel != null && OS_PlayerData.instance.playerLevel.exp >= value;
		case GameProgressManager.UNLOCK_CONDITION.invite:
			return gpm.invitationInfo != null && gpm.invitationInfo.totalInvitationCount >= value;
		case GameProgressManager.UNLOCK_CONDITION.highscore:
			return gpm.getHiScore() >= value;
		}
		// has_pet, has_pet_level and not_defined: nothing in this game unlocks them.
		return false;
	}
}
