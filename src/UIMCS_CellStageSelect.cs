using UnityEngine;
using System;

/// <summary>
/// One stage in the stage select grid: its number, locked or open, and lit while selected. Tapping
/// it tells the panel which stage was picked.
/// </summary>
public class UIMCS_CellStageSelect : MonoBehaviour {
	public static event Action<OS_LevelInfo> OnStageSelect;

	public UILabel lblStageNo;
	public GameObject uiLocked;
	public GameObject uiSelected;

	public int index;
	public OS_LevelInfo levelInfo;

	public void load(int index, OS_LevelInfo levelInfo) {
		this.index = index;
		this.levelInfo = levelInfo;
		if(lblStageNo != null)
			lblStageNo.text = (index + 1).ToString();
		if(uiLocked != null)
			uiLocked.SetActive(!levelInfo.unlocked);
		setSelected(false);
	}

	public void setSelected(bool on) {
		if(uiSelected != null)
			uiSelected.SetActive(on);
	}

	void OnClick() {
		select();
	}

	public void select() {
		Transform p = transform.parent;
		if(p != null) {
			foreach(UIMCS_CellStageSelect cell in p.GetComponentsInChildren<UIMCS_CellStageSelect>()) {
				cell.setSelected(cell == this);
			}
		}
		else {
			setSelected(true);
		}
		if(OnStageSelect != null)
			OnStageSelect(levelInfo);
	}
}
