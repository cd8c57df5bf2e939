/*
 * Holds one commander's saved progress and a special-level upgrade timer. valid_after stores a
 * DateTime in ToBinary form, and its setter marks the upgrade as running when that time is still
 * ahead. Update, called periodically from OS_PlayerData, raises OnCommanderSLUpgradeFinished once
 * that time passes.
 */
using UnityEngine;
using System;

[System.Serializable]
public class OS_PD_CommanderInfo {
	
	public static event Action<string, float> OnCommanderSLUpgradeFinished;
	
	public string commander_id;
	public float exp;
	public float special_level;
	public long _valid_after;
	
	private bool isRunning;
	
	public long duration;
	
	private TimeSpan diff;
	
	private DateTime valid_after_time;
	
	public float SpecialLevelEffective {
		get {
			if(isUpgradeInProgress()) {
				// During an upgrade the level counts one lower, floored at zero; for example 3
				// reads as 2 until the timer ends.
				return Mathf.Max(0f, special_level - 1f);
			}
			return special_level;
		}
	}
	
	public long valid_after 
	{
		get {
			return _valid_after;
		}
		set {
			_valid_after = value;
			valid_after_time = DateTime.FromBinary(_valid_after);
			
			isRunning = valid_after_time.Subtract(DateTime.Now).TotalSeconds > 0;
		}
	}
	
	public void Update()
	{
		if(isRunning) {
			diff = valid_after_time.Subtract(DateTime.Now);
			if(diff.TotalSeconds <= 0) {
				isRunning = false;
				if(OnCommanderSLUpgradeFinished != null) {
					OnCommanderSLUpgradeFinished(commander_id, special_level);
				}
				
			}
		}
	}
	
	public bool isUpgradeInProgress() {
		return isRunning && valid_after_time.Subtract(DateTime.Now).TotalSeconds > 0;
	}
	
	public OS_DB_Commander db {
		get {
			return OS_CommanderDB.instance.getDB(commander_id);
		}
	}
}
