/*
 * Builds a list of school-ranking cells from a prefab, and can anchor itself below another grid of
 * the same type. The cells list, created in Awake, keeps every added cell in order, and
 * getAnchoredObject hands the last cell's widget to setAnchor on a following grid.
 */
using UnityEngine;
using System.Collections;

public class UIMCSGridSchoolRanking : MonoBehaviour {
	public GameObject cellPrefab;
	public ArrayList cells;
	
	void Awake() {
		cells = new ArrayList();
	}
	
	public void addCell( int index, SchoolRankingInfo s ) {
		GameObject cellgo = NGUITools.AddChild(this.gameObject, cellPrefab );
		// Two-digit padding keeps names sorted, so index 7 becomes "cell_07" and index 12 becomes
		// "cell_12".
		cellgo.name = "cell_" + index.ToString("00");
		Cell_SchoolRanking cell = cellgo.GetComponent<Cell_SchoolRanking>();
		cell.load(index, s);
		cells.Add(cell);
	}
	
	public UIWidget getAnchoredObject() {
		if(cells.Count > 0) {
			Cell_SchoolRanking c = cells[ cells.Count-1 ] as Cell_SchoolRanking;
			return c.anchoredWidget;						
		}
		else {
			return null;	
		}
	}
	
	public void setAnchor( UIMCSGridSchoolRanking topGrid ) {
		UIAnchor a = this.gameObject.AddComponent<UIAnchor>();
		a.side = UIAnchor.Side.Bottom;
		// Returns null from an empty top grid, so widgetContainer is then left unset.
		a.relativeOffset = new Vector2(0,-0.4f);
		a.widgetContainer = topGrid.getAnchoredObject();
	}
}
