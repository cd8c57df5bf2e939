/*
 * Ranking grid of Cell_BattleRanking rows. Normal rows are loaded from a social user and stored in
 * cells, while cut-line and placeholder rows are only added as children.
 */
using UnityEngine;
using System.Collections;

public class UIMCSGridRanking : UIMCSGrid {
	
	public void addCell(int index, BRANELORSocialUser ku, bool refreshCache, UI_RankingCategoryTab.RANKING_CATEGORY cat) {
		GameObject newCell = NGUITools.AddChild(this.gameObject, cellPrefab);
		newCell.name = "cell_"+ index.ToString("00");
		
		
		Cell_BattleRanking cellInfo = newCell.GetComponent<Cell_BattleRanking>();
		// The category is set before load is called, and the row is marked normal after loading.
		cellInfo.rankingCategory = cat;
		cellInfo.load(index, ku, refreshCache);
		cellInfo.special_cell_mode = Cell_BattleRanking.SPECIAL_CELL_MODE.normal;
		
		
		cells.Add(cellInfo);
	}
	
	public void addCellInvite() {
		KKHomeTools.addInviteCell(gameObject.GetComponent<UIGrid>(), cellPrefab);
	}
	
	public void addCellSquare() {
		KKHomeTools.addSquareCell(gameObject.GetComponent<UIGrid>(), cellPrefab);
	}

	public void addCutLine() {

		GameObject newCell = NGUITools.AddChild(this.gameObject, cellPrefab);
		Cell_BattleRanking cellInfo = newCell.GetComponent<Cell_BattleRanking>();
		cellInfo.special_cell_mode = Cell_BattleRanking.SPECIAL_CELL_MODE.cutline;
	}
	
	/// <summary>
	/// myrecord is not read; this builds the same cut-line row as addCutLine, unnamed and not
	/// stored in cells.
	/// </summary>
	public void addCell(System.Collections.Hashtable myrecord) {
		GameObject newCell = NGUITools.AddChild(this.gameObject, cellPrefab);
		Cell_BattleRanking cellInfo = newCell.GetComponent<Cell_BattleRanking>();
		cellInfo.special_cell_mode = Cell_BattleRanking.SPECIAL_CELL_MODE.cutline;
	}

	/// <summary>
	/// Hides rather than overrides the base addNullCell, so only a UIMCSGridRanking reference
	/// reaches this version.
	/// </summary>
	public void addNullCell() {
		print("------------addNullCell");
		GameObject newCell = NGUITools.AddChild(this.gameObject, cellPrefab);
		Cell_BattleRanking cellInfo = newCell.GetComponent<Cell_BattleRanking>();
		cellInfo.setNullCell();
	}
}
