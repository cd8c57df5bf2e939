using UnityEngine;

/// <summary>
/// The boost items a player may equip before a game; a tag's name is its item id on the server and in the prefs.
/// </summary>
public class EquipTag {
	public enum ITEM_TAG {
		lucky_godness,
		strong_body,
		long_item,
		high_exp,
		strong_bullet,
		sonicrush_1km,
		sonicrush_2km,
		thunder_strike,
		tipsy_amplifier
	}
}
