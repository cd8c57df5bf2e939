/*
 * Grid of friend-help cells, each loaded by its index; invite and square cells come from
 * KKHomeTools.
 */
using UnityEngine;

public class UIMCSGridFriendHelp : UIMCSGrid {
	
	public void addCell(int index, bool refreshCache) {
		GameObject newCell = NGUITools.AddChild(this.gameObject, cellPrefab);
		newCell.name = "cell_"+ index.ToString("00");
		
		
		Cell_FriendHelp cellInfo = newCell.GetComponent<Cell_FriendHelp>();
		cellInfo.load(index);
		
		cells.Add(cellInfo);
	}
	
	public void addCellInvite() {
		KKHomeTools.addInviteCell(gameObject.GetComponent<UIGrid>(), cellPrefab);
	}
	
	public void addCellSquare() {
		KKHomeTools.addSquareCell(gameObject.GetComponent<UIGrid>(), cellPrefab);
	}

	/// <summary>
	/// Overrides the base, so calls through a UIMCSGrid reference reach it; the placeholder is not
	/// stored in cells, so anchoring and photo loading skip it.
	/// </summary>
	public override void addNullCell() {
		print("------------addNullCell");
		GameObject newCell = NGUITools.AddChild(this.gameObject, cellPrefab);
		Cell_FriendHelp cellInfo = newCell.GetComponent<Cell_FriendHelp>();
		cellInfo.setNullCell();
	}
}
