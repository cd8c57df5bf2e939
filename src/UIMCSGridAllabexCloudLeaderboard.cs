/*
 * Fills a leaderboard grid with cells made from cellPrefab. Data cells are loaded from a log
 * hashtable and tracked in cells, padding null cells are added, and invite or square cells are
 * added through KKHomeTools.
 */
using UnityEngine;
using System.Collections;
using DorroRix;
using P31RestKit;

public class UIMCSGridAllabexCloudLeaderboard : UIMCSGrid {
	public void addCell( int index, Hashtable log, bool refreshCache ) {
		GameObject cell = NGUITools.AddChild(gameObject, cellPrefab);
		// Names have at least two digits: index 7 gives cell_07 and index 123 gives cell_123.
		cell.name = "cell_" + index.ToString("00");
		AllabexCloudLeaderboardCell cell_s = cell.GetComponent<AllabexCloudLeaderboardCell>();
		cell_s.load( index, log );
		cells.Add(cell_s);
	}

	public void addCellInvite(){
		KKHomeTools.addInviteCell( gameObject.GetComponent<UIGrid>(), cellPrefab );
	}


	public void addCellSquare(){
		KKHomeTools.addSquareCell( gameObject.GetComponent<UIGrid>(), cellPrefab );
	}

	public void addNullCell() {
		print ( "------------addNullCell" );
		GameObject cellObject = NGUITools.AddChild( gameObject, cellPrefab);
		AllabexCloudLeaderboardCell cell = cellObject.GetComponent<AllabexCloudLeaderboardCell>();
		cell.setNullCell();
	}




}
