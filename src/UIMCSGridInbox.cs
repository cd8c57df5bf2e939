/*
 * Grid of inbox mail cells, each loaded from its mail table with the refreshCache flag.
 */
using UnityEngine;
using System.Collections;

public class UIMCSGridInbox : UIMCSGrid {
	
	public void addCell(int index, System.Collections.Hashtable mail, bool refreshCache) {
		GameObject newCell = NGUITools.AddChild(this.gameObject, cellPrefab);
		newCell.name = "cell_"+ index.ToString("00");
		
		
		Cell_Inbox cellInfo = newCell.GetComponent<Cell_Inbox>();
		cellInfo.load(mail, refreshCache);
		
		cells.Add(cellInfo);
	}
	
	/// <summary>
	/// Hides rather than overrides the base addNullCell; the placeholder is not stored in cells.
	/// </summary>
	public void addNullCell() {
		print("------------addNullCell");
		GameObject newCell = NGUITools.AddChild(this.gameObject, cellPrefab);
		Cell_Inbox cellInfo = newCell.GetComponent<Cell_Inbox>();
		cellInfo.setNullCell();
	}
}
