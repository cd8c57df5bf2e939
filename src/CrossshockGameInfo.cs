using UnityEngine;
using System.Collections;

/// <summary>
/// One partner game in the cross-promotion list.
/// </summary>
[System.Serializable]
public class CrossshockGameInfo {
	public string game_key;
	public string gameName;
	public string description;
	public string iconUrl;

	/// <summary>
	/// Reads a game from its table: game_key, name, description, icon_url.
	/// </summary>
	public static CrossshockGameInfo fromHashtable(Hashtable h) {
		CrossshockGameInfo info = new CrossshockGameInfo();
		info.game_key = h["game_key"] as string;
		info.gameName = h["name"] as string;
		info.description = h["description"] as string;
		info.iconUrl = h["icon_url"] as string;
		return info;
	}
}
