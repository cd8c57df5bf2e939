/*
 * Grid of battle-log cells built on UIMCSGrid. Each cell is a prefab child filled from one log
 * Hashtable and added to the inherited cells list. KKHomeTools builds the invite and square rows
 * on this object's UIGrid. The placeholder from addNullCell stays out of cells.
 */
using System.Collections;
using UnityEngine;

public class UIMCSGridVSBattleLog:UIMCSGrid {	
	
	public void addCell( int index, Hashtable log, bool refreshCache ) {
		
		GameObject cellgo = NGUITools.AddChild(this.gameObject, cellPrefab );			
		// Index 3 yields "cell_03".
		cellgo.name = "cell_" + index.ToString("00");
		Cell_VSBattleLog cell = cellgo.GetComponent<Cell_VSBattleLog>();
		cell.load( log );
		cells.Add(cell);
	}	
	
	
	public void addCellInvite() {
		
		KKHomeTools.addInviteCell( gameObject.GetComponent<UIGrid>(), cellPrefab );
	}
	
	
	public void addCellSquare() {
		
		KKHomeTools.addSquareCell( gameObject.GetComponent<UIGrid>(), cellPrefab );
	}	
	
	
	public void addNullCell() {						
		print ("------------addNullCell");
		GameObject cellgo = NGUITools.AddChild(gameObject, cellPrefab );			
		Cell_VSBattleLog cell = cellgo.GetComponent<Cell_VSBattleLog>();
		cell.setNullCell();
	}
}
