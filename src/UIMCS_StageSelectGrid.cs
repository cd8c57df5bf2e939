using UnityEngine;

/// <summary>
/// The grid of stages of one battle area in the stage select panel; it sits on the UIGrid that lays
/// the cells out.
/// </summary>
public class UIMCS_StageSelectGrid : MonoBehaviour {
	public GameObject cellPrefab;

	public void reset() {
		// Detached at once so the grid lays out only the new cells; destroyed at the end of the frame.
		while(transform.childCount > 0) {
			Transform t = transform.GetChild(0);
			t.parent = null;
			Destroy(t.gameObject);
		}
	}

	public void addCell(int index, OS_LevelInfo levelInfo) {
		GameObject newCell = NGUITools.AddChild(gameObject, cellPrefab);
		newCell.name = "cell_" + index.ToString("00");
		newCell.GetComponent<UIMCS_CellStageSelect>().load(index, levelInfo);
	}

	/// <summary>
	/// Selects the active stage when it is in this area, else the last open stage, else the first.
	/// </summary>
	public void defaultSelect() {
		UIMCS_CellStageSelect[] cells = GetComponentsInChildren<UIMCS_CellStageSelect>();
		if(cells.Length == 0)
			return;

		UIMCS_CellStageSelect pick = null;
		OS_LevelInfo active = OS_LevelResourceManager.instance.activeLevelInfo;
		foreach(UIMCS_CellStageSelect cell in cells) {
			if(active != null && cell.levelInfo.Level_id == active.Level_id) {
				pick = cell;
				break;
			}
			if(cell.levelInfo.unlocked)
				pick = cell;
		}
		if(pick == null)
			pick = cells[0];
		pick.select();
	}
}
