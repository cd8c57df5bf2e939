/*
 * Standalone grid of school cells, each loaded with an id, a name and a query type. It can anchor
 * itself below another school grid's last cell.
 */
using UnityEngine;
using System.Collections;

public class UIMCSGridSchool : MonoBehaviour {
	public GameObject cellPrefab;
	public ArrayList cells;
	
	/// <summary>
	/// cells exists only after Awake, so calling addCell before then throws.
	/// </summary>
	private void Awake() {
		cells = new ArrayList();
	}

	public void addCell(int index, UIMCSMessageSchoolSelectBox.QueryType queryType, string id, string name) {
		GameObject newCell = NGUITools.AddChild(this.gameObject, cellPrefab);
		newCell.name = "cell_"+ index.ToString("00");
		
		
		Cell_School celloInfo= newCell.GetComponent<Cell_School>();
		celloInfo.load(id, name, queryType);
		
		
		
		cells.Add(celloInfo);
		
	}
	
	
	public UIWidget getAnchoredObject() {
		if(cells.Count>0) {
			return ((Cell_School)cells[cells.Count-1]).anchoredWidget;
		}
		else {
			return null;
		}
	}
	
	public void setAnchor(UIMCSGridSchool topGrid) {
		UIAnchor anchor = this.gameObject.AddComponent<UIAnchor>();
		anchor.side = UIAnchor.Side.Bottom;
		// The relative offset is fixed at -0.5; an empty topGrid gives a null container.
		anchor.relativeOffset = new Vector2(0, -0.5f);
		anchor.widgetContainer = topGrid.getAnchoredObject();
	}
}
