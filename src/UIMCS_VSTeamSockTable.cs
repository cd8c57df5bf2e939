using UnityEngine;

/// <summary>
/// The stock on the VS battle screen, laid out by the UITable it sits on: the player's commanders
/// and the ally units. Tapping one puts it into the team; a unit only while the player has copies
/// of it left to send.
/// </summary>
public class UIMCS_VSTeamSockTable : MonoBehaviour {
	public GameObject cellPrefab;

	public void reset() {
		while(transform.childCount > 0) {
			Transform t = transform.GetChild(0);
			t.parent = null;
			Destroy(t.gameObject);
		}
	}

	public void addCell(OS_PD_CommanderInfo commander) {
		OS_DB_Commander db = OS_CommanderDB.instance.getDB(commander.commander_id);
		GameObject cell = newCell("commander_" + commander.commander_id);
		setLook(cell, db != null ? db.faceSprite : commander.commander_id,
			"Lv." + OS_CommanderDB.instance.getCommanderLevel(commander.commander_id, commander.exp));

		string id = commander.commander_id;
		UIEventListener.Get(cell).onClick = delegate(GameObject go) {
			OS_TeamManager.instance.addCommander(id);
		};
	}

	public void addCell(string unit_id) {
		OS_PD_UnitLevel pd = OS_PlayerData.instance.getUnit(unit_id);
		GameObject cell = newCell("unit_" + unit_id);
		setLook(cell, string.Format("u_{0}_shop", unit_id), pd != null ? pd.UnitCountEffective.ToString() : "0");

		string id = unit_id;
		UIEventListener.Get(cell).onClick = delegate(GameObject go) {
			OS_PD_UnitLevel owned = OS_PlayerData.instance.getUnit(id);
			if(owned != null && OS_TeamManager.instance.getUnitCntAssigned(id) < (int)owned.UnitCountEffective)
				OS_TeamManager.instance.addUnit(id);
		};
	}

	GameObject newCell(string what) {
		GameObject cell = NGUITools.AddChild(gameObject, cellPrefab);
		cell.name = "cell_" + transform.childCount.ToString("00") + "_" + what;
		return cell;
	}

	static void setLook(GameObject cell, string spriteName, string text) {
		UISprite sprite = cell.GetComponentInChildren<UISprite>();
		if(sprite != null)
			sprite.spriteName = spriteName;
		UILabel label = cell.GetComponentInChildren<UILabel>();
		if(label != null)
			label.text = text;
	}
}
