/*
 * Grid of ticket-send cells built on UIMCSGrid. Each cell is a prefab child loaded with its index
 * and added to the inherited cells list. KKHomeTools builds the invite and square rows against
 * this object's UIGrid. The placeholder from addNullCell is parented but not added to cells.
 */
using UnityEngine;

public class UIMCSGridTicketSend : UIMCSGrid {
	
	public UIMCSGridTicketSend()  : base() {
		
	}
	
	
	public void addCell( int index, bool refreshCache ) {
		
		GameObject cellgo = NGUITools.AddChild(this.gameObject, cellPrefab );
		// Index 4 yields "cell_04".
		cellgo.name = "cell_" + index.ToString("00");
		Cell_TicketSend cell = cellgo.GetComponent<Cell_TicketSend>();
		cell.load(index);
		cells.Add(cell);
	}		

	public void addCellInvite() {
		KKHomeTools.addInviteCell( this.gameObject.GetComponent<UIGrid>(), cellPrefab );
	}
	
	public void addCellSquare() {
		KKHomeTools.addSquareCell( this.gameObject.GetComponent<UIGrid>(), cellPrefab );
	}
	
	public override void addNullCell() {						
		print ("------------addNullCell");
		GameObject cellgo = NGUITools.AddChild(this.gameObject, cellPrefab );
		Cell_TicketSend cell = cellgo.GetComponent<Cell_TicketSend>();
		cell.setNullCell();
	}
}
