/*
 * Base list grid. It builds cells from cellPrefab as children, keeps them in order in cells, can
 * anchor itself below another grid's last cell, and loads cell photos one by one.
 */
using UnityEngine;
using System.Collections;


public class UIMCSGrid : MonoBehaviour {
	public GameObject cellPrefab;
	public GameObject headCellPrefab;
	public ArrayList cells;
	
	private void Awake() {
		cells = new ArrayList();
	}
	
	public virtual void addNullCell() {}
	
	public void addCell(int index) {
		// cells is created in Awake, so adding a cell before Awake throws.
		GameObject newCell = NGUITools.AddChild(this.gameObject, cellPrefab);
		newCell.name = "cell_"+ index.ToString("00");
		
		
		Cell_Invite cellInfo = newCell.GetComponent<Cell_Invite>();
		cellInfo.setInfo(index);
		
		cells.Add(cellInfo);
	}
	
	public void addHeadCell(int index) {
		GameObject newCell = NGUITools.AddChild(this.gameObject, headCellPrefab);
		newCell.name = "cell_"+ index.ToString("00");
	}
	
	public UIWidget getAnchoredObject() {
		if(cells.Count>0) {
			return ((UIMCSCell)cells[cells.Count-1]).anchoredWidget;
		}
		else {
			return null;
		}
	}
	
	public void setAnchor(UIMCSGrid topGrid, float yOffset) {
		UIAnchor anchor = this.gameObject.AddComponent<UIAnchor>();
		anchor.side = UIAnchor.Side.Bottom;
		anchor.relativeOffset = new Vector2(0, yOffset);
		// If topGrid has no cells, the container is null.
		anchor.widgetContainer = topGrid.getAnchoredObject();
	}
	
	public void loadPhoto() {
		print("loadPhoto");
		StartCoroutine("coLoadPhoto");
	}
		
	IEnumerator coLoadPhoto() {
		for(int i=0; i<cells.Count; i++) {
			((UIMCSCell)cells[i]).loadPhoto();
			
			// Photo loads are 0.2 s apart: with 5 cells, the last load starts at 0.8 s.
			yield return new WaitForSeconds(0.2f);
		}
	}
		
}
