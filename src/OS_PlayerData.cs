/*
 * Holds the player's profile, commander and unit inventories and match counts, fills them from
 * server tables, and keeps id lookups over both inventories. buildData rebuilds the lookups and
 * must run whenever an inventory array is replaced; both the server sync and the tutorial preset
 * do so. Every half second Update advances each commander's and unit's own timers. syncPlayer and
 * syncInventories raise OnPlayerDataUpdated, which OS_Player uses to recompute its level, while
 * syncPlayerExtra raises nothing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class OS_PlayerData : MonoBehaviour, IMCSServerData {
	
	public static event Action OnPlayerDataUpdated;
	
	public static OS_PlayerData instance;
 	
	/// <summary>
	/// Matches the server's selected field: 1 marks the primary commander, 2 the secondary, and 0
	/// one that is only owned.
	/// </summary>
	public enum COMMANDER_SELECTED {
		instock = 0,
		primary = 1,
		secondary = 2
	};
	
	public string primaryCommander;
	public string secondaryCommander;
	public OS_PD_PlayerLevel playerLevel;
		
	public OS_PD_CommanderInfo[] inventoryCommanders;
	public OS_PD_UnitLevel[] inventoryUnits;
	
	public OS_PD_PlayerExtra playerExtra;
	
	public OS_TutorialPlayerPreset tutorialPreset;

	public int play_cnt;
	public int vs_total_battle_cnt;
	public int vs_win_cnt;
	
	/// <summary>
	/// Built by buildData from the inventory arrays, keyed by unit_id and commander_id;
	/// Hashtable.Add throws on a duplicate id.
	/// </summary>
	private Hashtable units;
	private Hashtable commanders;

	public void buildData()
	{
		units = new Hashtable();
		foreach(OS_PD_UnitLevel u in inventoryUnits) {
			units.Add(u.unit_id, u);
		}
		commanders = new Hashtable();
		foreach(OS_PD_CommanderInfo c in inventoryCommanders) {
			commanders.Add(c.commander_id, c);
		}
	}

	private float updateInterval = .5f;
	/// <summary>
	/// Starting at infinity makes the first Update tick the timers at once instead of after half a
	/// second.
	/// </summary>
	private float elpased = Mathf.Infinity;

	void Awake()
	{
		instance = this;
		// Lookups are built from the inspector arrays so that getUnit and getCommander work before
		// any server sync.
		buildData();	
	}
	
	void Start()
	{
		buildPresetForTutorialInfNeeded();
	}
	
	/// <summary>
	/// In the tutorial, the inventory is replaced with a single preset commander and fixed unit
	/// counts, then the lookups are rebuilt and the built-in level is applied.
	/// </summary>
	private void buildPresetForTutorialInfNeeded() {
		if(OS_TutorialController.instance != null) {		// 튜토리얼인 경우			
			print("Setup Tutorial Preset");
			primaryCommander = tutorialPreset.commanderInfo.commander_id;
			inventoryCommanders = new OS_PD_CommanderInfo[1];
			inventoryCommanders[0] = tutorialPreset.commanderInfo;
			
			// Every unit keeps its entry, gets a fixed count by id and takes the preset level; ids
			// not listed keep their current count.
			foreach(OS_PD_UnitLevel u in inventoryUnits) {
				switch(u.unit_id) {
					case "marine":
					u.unit_count = 8;
					break;
					case "bulldog":
					u.unit_count = 4;
					break;
					case "mistral":
					u.unit_count = 3;
					break;
					case "sniper":
					u.unit_count = 4;
					break;
					case "mortar":
					u.unit_count = 3;
					break;
					case "minigun":
					u.unit_count = 4;
					break;
					case "medic":
					u.unit_count = 2;
					break;
					case "raven":
					u.unit_count = 2;
					break;
					case "paladin":
					u.unit_count = 2;
					break;
					case "cobra":
					u.unit_count = 2;
					break;
				}
				u.unit_level = tutorialPreset.unitLevelInfo;
			}			
			
			// The rebuild is needed because inventoryCommanders was replaced; without it
			// getCommander would still return the old entries.
			buildData();
			// A first start has no sign-in yet, so the tutorial plays on the built-in level's tables.
			RemoteLevelLoadManager.instance.loadGuestLevel();
		}
	}
	
	public OS_PD_UnitLevel getUnit(string unit_id) {
		// An id not in the inventory gives null, because a missing Hashtable key yields null.
		return units[unit_id] as OS_PD_UnitLevel;
	}
	
	public OS_PD_CommanderInfo getCommander(string commander_id) {
		return commanders[commander_id] as OS_PD_CommanderInfo;
	}
	
	public OS_PD_CommanderInfo[] getCommanderInUpgradingProgress() {
		List<OS_PD_CommanderInfo> infos = new List<OS_PD_CommanderInfo>();
		foreach(OS_PD_CommanderInfo c in inventoryCommanders) {
			if(c.isUpgradeInProgress()) {
				infos.Add(c);
			}
		}
		return infos.ToArray();
	}
	
	void Update() {
		elpased += Time.deltaTime;
		
		// Timers are checked every half second of scaled time, and commanders raise their finish
		// event from here. While the time scale is 0 this polling stops, although the end times
		// themselves are in wall-clock time.
		if(elpased > updateInterval) {
			elpased = 0;
			foreach(OS_PD_CommanderInfo c in inventoryCommanders) {
				c.Update();
			}
			
			foreach(OS_PD_UnitLevel u in inventoryUnits) {
				u.Update();
			}			
		}		
	}
	
	public bool isUnitUnlocked(string unit_id) {
		// A unit counts as unlocked when it has an inventory entry, whatever its force_unlocked
		// flag or count.
		return units.ContainsKey(unit_id);
	}
	
	public bool hasUnitCount(string unit_id) {
		return isUnitUnlocked(unit_id) && getUnit(unit_id).unit_count > 0;
	}
	
	public void syncPlayer(Hashtable user) {
        // Player exp comes from reputation_score. Each value is parsed from the server table, and
        // a missing or non-numeric field makes the parse throw before the event is raised.
        playerLevel.exp = float.Parse(user["reputation_score"].ToString());
						
        play_cnt = int.Parse(user["time_played"] as string);
		vs_total_battle_cnt = int.Parse(user["vs_total_battle_cnt"] as string);
		vs_win_cnt = int.Parse(user["vs_win_cnt"] as string);
        
        // Guest accounts take their name from OS_GuestUserManager; other logins read nickname from
        // the local user table.
        if(!OS_GuestUserManager.instance.isGuestLogin) {
			playerLevel.playerName = KakaoManager.instance.localuser["nickname"] as string;
        } else {
            playerLevel.playerName = OS_GuestUserManager.instance.name;
        }
        
		if(OS_PlayerData.OnPlayerDataUpdated != null) {
			OS_PlayerData.OnPlayerDataUpdated();
		}
	}
	
	public void syncPlayerExtra(Hashtable extra) {
		playerExtra.recently_played_level_id = extra["recently_played_level_id"] as string;
		playerExtra.recently_played_vs_uid = extra["recently_played_vs_uid"] as string;
		playerExtra.recently_revenged_vs_uid = extra["recently_revenged_vs_uid"] as string;
		// Missing numeric fields default to 0, while missing string fields become null.
		playerExtra.recently_played_vs_result = extra["recently_played_vs_result"] != null? int.Parse(extra["recently_played_vs_result"] as string): 0;
		playerExtra.recent_vs_user_reputation_score = extra["recent_vs_user_reputation_score"] != null? int.Parse(extra["recent_vs_user_reputation_score"] as string): 0;
		playerExtra.recently_played_vs_user_profile_url = extra["recently_played_vs_user_profile_url"] as string;
		playerExtra.recently_played_vs_user_nick_name = extra["recently_played_vs_user_nick_name"] as string;
	}
	
	public void syncInventories(Hashtable serverData) {
		ArrayList r_commanders = serverData["commanders"] as ArrayList;
		
		// The whole inventory is replaced with fresh objects, so any reference held to an old
		// entry no longer sees updates.
		inventoryCommanders = new OS_PD_CommanderInfo[r_commanders.Count];
		
		for(int i=0; i<r_commanders.Count; i++) {
			inventoryCommanders[i] = new OS_PD_CommanderInfo();
			Hashtable c = r_commanders[i] as Hashtable;
			inventoryCommanders[i].commander_id = c["commander_id"] as string;
			inventoryCommanders[i].exp = float.Parse(c["exp"] as string);
			inventoryCommanders[i].special_level = float.Parse(c["special_level"] as string);
			// The server sends the seconds remaining, which become an absolute local time floored
			// at -1 with fractions cut; for example, 90 gives now plus 90 s and -500 gives now
			// minus 1 s. Setting valid_after also decides whether the upgrade counts as running.
			inventoryCommanders[i].valid_after = DateTime.Now.AddSeconds((int)Mathf.Max(-1, float.Parse(c["valid_after"].ToString()))).ToBinary();
			inventoryCommanders[i].duration = long.Parse(c["duration"].ToString());
		
			// An entry with selected 0 changes neither primaryCommander nor secondaryCommander, so
			// earlier values stay when no entry is marked.
			int selected = int.Parse(c["selected"] as string);
			if(selected == (int)COMMANDER_SELECTED.primary)	{
				primaryCommander = inventoryCommanders[i].commander_id;
			} else if(selected == (int)COMMANDER_SELECTED.secondary) {
				secondaryCommander = inventoryCommanders[i].commander_id;
			}
		}
	
		ArrayList r_units = serverData["units"] as ArrayList;
		
		inventoryUnits = new OS_PD_UnitLevel[r_units.Count];
		
		for(int i=0; i<r_units.Count; i++) {
			inventoryUnits[i] = new OS_PD_UnitLevel();
			Hashtable u = r_units[i] as Hashtable;
			inventoryUnits[i].unit_id = u["unit_id"] as string;		
			// Any positive number counts as force-unlocked.
			inventoryUnits[i].forceUnlocked = int.Parse(u["force_unlocked"] as string) > 0;
			inventoryUnits[i].unit_count = float.Parse(u["unit_count"] as string);			
			inventoryUnits[i].unit_level = new OS_UnitLevel();
			inventoryUnits[i].unit_level.aAttackPowerLevel = int.Parse(u["level_attack_power"] as string);
			inventoryUnits[i].unit_level.aAttackRangeLevel = int.Parse(u["level_attack_range"] as string);
			inventoryUnits[i].unit_level.aDeffenseLevel = int.Parse(u["level_defense"] as string);
			inventoryUnits[i].unit_level.aFireSpeedLevel = int.Parse(u["level_fire_speed"] as string);
			inventoryUnits[i].unit_level.aMovingSpeedLevel = int.Parse(u["level_moving_speed"] as string);	
			
			// Each of the six counters gets the unit id and an end time built the same way as the
			// commander's, from its own valid_after_ and duration_ fields.
			inventoryUnits[i].counter_unit_count = new OS_UnitLevelCounter();
			inventoryUnits[i].counter_unit_count.unit_id = u["unit_id"] as string;
			inventoryUnits[i].counter_unit_count.valid_after = DateTime.Now.AddSeconds((int)Mathf.Max(-1, float.Parse(u["valid_after_unit_count"].ToString()))).ToBinary();
			inventoryUnits[i].counter_unit_count.duration = long.Parse(u["duration_unit_count"].ToString());
			
			inventoryUnits[i].counter_attack_power = new OS_UnitLevelCounter();
			inventoryUnits[i].counter_attack_power.unit_id = u["unit_id"] as string;
			inventoryUnits[i].counter_attack_power.valid_after = DateTime.Now.AddSeconds((int)Mathf.Max(-1, float.Parse(u["valid_after_level_attack_power"].ToString()))).ToBinary();
			inventoryUnits[i].counter_attack_power.duration = long.Parse(u["duration_level_attack_power"].ToString());
			
			inventoryUnits[i].counter_moving_speed = new OS_UnitLevelCounter();
			inventoryUnits[i].counter_moving_speed.unit_id = u["unit_id"] as string;
			inventoryUnits[i].counter_moving_speed.valid_after = DateTime.Now.AddSeconds((int)Mathf.Max(-1, float.Parse(u["valid_after_level_moving_speed"].ToString()))).ToBinary();
			inventoryUnits[i].counter_moving_speed.duration = long.Parse(u["duration_level_moving_speed"].ToString());
			
			inventoryUnits[i].counter_defense = new OS_UnitLevelCounter();
			inventoryUnits[i].counter_defense.unit_id = u["unit_id"] as string;
			inventoryUnits[i].counter_defense.valid_after = DateTime.Now.AddSeconds((int)Mathf.Max(-1, float.Parse(u["valid_after_level_defense"].ToString()))).ToBinary();
			inventoryUnits[i].counter_defense.duration = long.Parse(u["duration_level_defense"].ToString());
			
			inventoryUnits[i].counter_attack_range = new OS_UnitLevelCounter();
			inventoryUnits[i].counter_attack_range.unit_id = u["unit_id"] as string;
			inventoryUnits[i].counter_attack_range.valid_after = DateTime.Now.AddSeconds((int)Mathf.Max(-1, float.Parse(u["valid_after_level_attack_range"].ToString()))).ToBinary();
			inventoryUnits[i].counter_attack_range.duration = long.Parse(u["duration_level_attack_range"].ToString());
			
			inventoryUnits[i].counter_fire_speed = new OS_UnitLevelCounter();
			inventoryUnits[i].counter_fire_speed.unit_id = u["unit_id"] as string;
			inventoryUnits[i].counter_fire_speed.valid_after = DateTime.Now.AddSeconds((int)Mathf.Max(-1, float.Parse(u["valid_after_level_fire_speed"].ToString()))).ToBinary();
			inventoryUnits[i].counter_fire_speed.duration = long.Parse(u["duration_level_fire_speed"].ToString());			
		}
		
		// The lookups are rebuilt before the event fires, so listeners can query the new
		// inventory.
		buildData();
		
		if(OS_PlayerData.OnPlayerDataUpdated != null) {
			OS_PlayerData.OnPlayerDataUpdated();
		}
	}
}
