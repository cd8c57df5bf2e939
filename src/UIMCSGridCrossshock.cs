/*
 * Grid of cross-shock game cells, each filled from a CrossshockGameInfo; invite and square cells
 * go through KKHomeTools on this object's UIGrid.
 */
using UnityEngine;

public class UIMCSGridCrossshock : UIMCSGrid {
	
	public void addCell(int index, CrossshockGameInfo gameInfo) {
		GameObject newCell = NGUITools.AddChild(this.gameObject, cellPrefab);
		newCell.name = "cell_"+ index.ToString("00");
		
		
		Cell_CrossShockGameInfo cellInfo = newCell.GetComponent<Cell_CrossShockGameInfo>();
		cellInfo.load(gameInfo);
		
		cells.Add(cellInfo);
	}
	
	public void addCellInvite() {
		KKHomeTools.addInviteCell(gameObject.GetComponent<UIGrid>(), cellPrefab);
	}
	
	public void addCellSquare() {
		KKHomeTools.addSquareCell(gameObject.GetComponent<UIGrid>(), cellPrefab);
	}

	/// <summary>
	/// Declared without override, so it hides the base method: a call through a UIMCSGrid reference
	/// runs the empty base version. The placeholder is not stored in cells.
	/// </summary>
	public void addNullCell() {
		print("------------addNullCell");
		GameObject newCell = NGUITools.AddChild(this.gameObject, cellPrefab);
		Cell_CrossShockGameInfo cellInfo = newCell.GetComponent<Cell_CrossShockGameInfo>();
		cellInfo.setNullCell();
	}
}
