/*
 * Run ranking grid. Normal rows are Cell_BattleRankingRun cells loaded from a social user and
 * stored in cells, while cut-line and placeholder rows are children only; modes use the
 * Cell_BattleRanking enum.
 */
using UnityEngine;
using System.Collections;

public class UIMCSGridRankingRun : UIMCSGrid {
	
	public void addCell(int index, BRANELORSocialUser ku, bool refreshCache, UI_RankingCategoryTab.RANKING_CATEGORY cat) {
		GameObject newCell = NGUITools.AddChild(this.gameObject, cellPrefab);
		newCell.name = "cell_"+ index.ToString("00");
		
		
		// The category is assigned before load, and the normal mode after it.
		Cell_BattleRankingRun cellInfo = newCell.GetComponent<Cell_BattleRankingRun>();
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
		Cell_BattleRankingRun cellInfo = newCell.GetComponent<Cell_BattleRankingRun>();
		cellInfo.special_cell_mode = Cell_BattleRanking.SPECIAL_CELL_MODE.cutline;
	}
	
	/// <summary>
	/// myrecord is not read; the new cell is queried for Cell_BattleRanking and marked as a cut
	/// line, with no name and no entry in cells.
	/// </summary>
	public void addCell(System.Collections.Hashtable myrecord) {
		GameObject newCell = NGUITools.AddChild(this.gameObject, cellPrefab);
		Cell_BattleRanking cellInfo = newCell.GetComponent<Cell_BattleRanking>();
		cellInfo.special_cell_mode = Cell_BattleRanking.SPECIAL_CELL_MODE.cutline;
	}

	/// <summary>
	/// Hides rather than overrides the base addNullCell, so a UIMCSGrid reference calls the empty
	/// base instead.
	/// </summary>
	public void addNullCell() {
		print("------------addNullCell");
		GameObject newCell = NGUITools.AddChild(this.gameObject, cellPrefab);
		Cell_BattleRankingRun cellInfo = newCell.GetComponent<Cell_BattleRankingRun>();
		cellInfo.setNullCell();
	}
}
