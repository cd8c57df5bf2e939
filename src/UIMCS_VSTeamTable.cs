using UnityEngine;

/// <summary>
/// The VS team on the VS battle screen, laid out by the UITable it sits on: one cell per commander
/// and per unit copy, then empty cells up to the slot count. Tapping a member takes it out of the team.
/// </summary>
public class UIMCS_VSTeamTable : MonoBehaviour {
	public GameObject cellPrefab;
	public GameObject emptyCellPrefab;

	public void reset() {
		while(transform.childCount > 0) {
			Transform t = transform.GetChild(0);
			t.parent = null;
			Destroy(t.gameObject);
		}
	}

	public void addCell(OS_TeamMemberCommander commander) {
		OS_DB_Commander db = OS_CommanderDB.instance.getDB(commander.commander_id);
		GameObject cell = newCell("commander_" + commander.commander_id);
		setLook(cell, db != null ? db.faceSprite : commander.commander_id,
			"Lv." + OS_CommanderDB.instance.getCommanderLevel(commander.commander_id, commander.exp));

		string id = commander.commander_id;
		UIEventListener.Get(cell).onClick = delegate(GameObject go) {
			OS_TeamManager.instance.removeCommander(id);
		};
	}

	public void addCell(OS_TeamMemberUnit unit) {
		OS_UA_Unit db = OS_UnitAbilityManager.instance.getUnit(unit.unit_id);
		GameObject cell = newCell("unit_" + unit.unit_id);
		setLook(cell, string.Format("u_{0}_shop", unit.unit_id), db != null ? db.unit_name : unit.unit_id);

		string id = unit.unit_id;
		UIEventListener.Get(cell).onClick = delegate(GameObject go) {
			OS_TeamManager.instance.removeUnit(id);
		};
	}

	public void addCellEmpty() {
		GameObject cell = NGUITools.AddChild(gameObject, emptyCellPrefab != null ? emptyCellPrefab : cellPrefab);
		cell.name = "cell_" + transform.childCount.ToString("00") + "_empty";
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
