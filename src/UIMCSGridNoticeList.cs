/*
 * Grid of notice cells, each loaded from a notice table; invite and square cells go through
 * KKHomeTools on this object's UIGrid.
 */
using UnityEngine;
using System.Collections;

public class UIMCSGridNoticeList : UIMCSGrid {
	
	public void addCell(int index, System.Collections.Hashtable notice) {
		GameObject newCell = NGUITools.AddChild(this.gameObject, cellPrefab);
		newCell.name = "cell_"+ index.ToString("00");
		
		
		Cell_Notice cellInfo = newCell.GetComponent<Cell_Notice>();
		print("notice:"+notice);
		cellInfo.load(notice);
		
		
		
		cells.Add(cellInfo);
	}
	
	public void addCellInvite() {
		KKHomeTools.addInviteCell(gameObject.GetComponent<UIGrid>(), cellPrefab);
	}
	
	public void addCellSquare() {
		KKHomeTools.addSquareCell(gameObject.GetComponent<UIGrid>(), cellPrefab);
	}

	/// <summary>
	/// Hides rather than overrides the base addNullCell, so a UIMCSGrid reference calls the empty
	/// base; the placeholder is not stored in cells.
	/// </summary>
	public void addNullCell() {
		print("------------addNullCell");
		GameObject newCell = NGUITools.AddChild(this.gameObject, cellPrefab);
		Cell_Notice cellInfo = newCell.GetComponent<Cell_Notice>();
		cellInfo.setNullCell();
	}
}
