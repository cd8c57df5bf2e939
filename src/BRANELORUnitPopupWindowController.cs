/*
 * Fills a grid with one cell per ally unit id. It adds one cell per frame and repositions the grid
 * each time, then sends OnCellSelected to the first cell so one starts selected.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BRANELORUnitPopupWindowController : MonoBehaviour {
	public GameProgressManager.PLAYER_PROP propType;
	public UIGrid grid;
	
	IEnumerator Start(){
		
		foreach(string unit_id in OS_UnitAbilityManager.instance.ally_units){
			addCell( unit_id );
			grid.Reposition();
			yield return null;
		}
		
		// The grid needs at least one child here, or GetChild(0) throws.
		grid.transform.GetChild(0).BroadcastMessage("OnCellSelected", SendMessageOptions.DontRequireReceiver);
		
		UIScrollView scrollView = NGUITools.FindInParents<UIScrollView>(grid.gameObject);
		
	}
	
	/// <summary>
	/// The new cell is parented to the grid with its local transform reset to identity before load,
	/// so the grid positions it from a clean state.
	/// </summary>
	public void addCell(string unit_id){
		BRANELORUnitPropWindowCell c = BRANELORSysUtil.createUI<BRANELORUnitPropWindowCell>("player_prop_window_cell_units");
		BRANELORSysUtil.makeChild(c.gameObject, grid.gameObject);
		c.gameObject.transform.localPosition = Vector3.zero;
		c.gameObject.transform.localRotation = Quaternion.identity;
		c.gameObject.transform.localScale = new Vector3 (1, 1, 1);
		c.load(unit_id);
	}
}
