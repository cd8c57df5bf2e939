using UnityEngine;
using System.Collections;

/// <summary>
/// The player's record of cleared stages, as the server sends it in stage_clear_log: one entry per
/// stage (level_id, with its clear rank and score), kept by level id.
/// </summary>
public class OS_PlayerStageClearLogManager : MonoBehaviour {
	public static OS_PlayerStageClearLogManager instance;

	// level_id -> that stage's log entry (Hashtable as the server sent it).
	public Hashtable logs = new Hashtable();

	void Awake() {
		instance = this;
	}

	/// <summary>
	/// Replaces the whole record with the server's list.
	/// </summary>
	public void syncData(ArrayList serverData) {
		logs = new Hashtable();
		if(serverData == null)
			return;
		foreach(object o in serverData) {
			Hashtable entry = o as Hashtable;
			if(entry != null && entry["level_id"] != null)
				logs[entry["level_id"].ToString()] = entry;
		}
	}
}
