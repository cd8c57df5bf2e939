/*
 * Builds a paged, vertically scrolling list of school choices for a given query type and keeps
 * only the grids near the scroll position active. coFillGrids clears the old grids and builds one
 * grid of up to CELL_MAX_NUM_IN_GRID cells per frame while the panel is transparent; it then shows
 * the first two grids and sets state to didSetup. After setup, Update turns the panel's Y position
 * into a page index, activates that page and its neighbours, and fires OnEndScroll once the
 * position has not changed for over half a second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIMCSScrollPanelSchoolSelect : MonoBehaviour {

	public int CELL_MAX_NUM_IN_GRID;
	public ArrayList grids;
	public GameObject BRANELORReusableGridPrefab;

	public float zeroYOffset = 0; //see "BRANELORTicketForwardPage" script's Y-Position value
	public float cellHeight; //see "UICellTicketSend" 's BoxCollider's Y-scale value 
	public float pageHeight; 
	public int kNumRowInVisibleArea;

	int totalCellCount;
	public enum STATE {
		init,
		settingup,
		didSetup,
	};
	public STATE state;

	public UIPanel scrollPanel;

	/// <summary>
	/// Starts at -1 so that the first page computed after setup always counts as a change.
	/// </summary>
	int lastVisibePage = -1;
	float lastScrollY = -1;
	float stoppedScrollElasped = 0;
	bool needFireOnEndScroll = true;
	/// <summary>
	/// Incremented by cancel. A running coFillGrids compares it with the value it read at its
	/// start.
	/// </summary>
	int fillGeneration = 0;

	void Awake() {
		grids = new ArrayList ();
	}
	void Start ()
	{
		scrollPanel = GetComponent<UIPanel> ();
		state = STATE.init;
	}


	public IEnumerator show(){
		yield break;
	}	
	public void cancel() {
		// Only a build that is still unfinished is torn down. Set-up grids are kept.
		if (state == STATE.settingup || state == STATE.init) {
			StopCoroutine ("coSetupGrids");
			fillGeneration++;
			foreach( Transform child in transform ) {
				GameObject.Destroy(child.gameObject);
			}
			state = STATE.init;
		}
	}

	/// <summary>
	/// Update this instance.
	/// to chain images on scroll
	/// </summary>
	void Update ()
	{
		if (state != STATE.didSetup) {
			return;
		}
		if (this.lastScrollY != scrollPanel.transform.localPosition.y) {
			stoppedScrollElasped = 0;
			needFireOnEndScroll = true;
			// Example: cellHeight 80 and 10 cells per grid give pageHeight 800; with 4 visible
			// rows, zeroYOffset 0 and Y 900, the result is (900 + 320) / 800 = 1.5, truncated to
			// page 1, so grids 0 to 2 are activated.
			int page = (int)((scrollPanel.transform.localPosition.y - zeroYOffset + kNumRowInVisibleArea * cellHeight) / pageHeight);
			if (page >= 0) {
				if ( this.lastVisibePage != page) {
					if (page < grids.Count) {
						((UIMCSGridSchool)grids[page]).gameObject.SetActive(true);
					}
					if (page - 1 > -1 && page - 1 < grids.Count) {
						((UIMCSGridSchool)grids[page - 1]).gameObject.SetActive(true);
					}
					if (page + 1 < grids.Count && page + 1 > 0) {
						((UIMCSGridSchool)grids[page + 1]).gameObject.SetActive(true);
					}
					// Hides every grid from page - 2 down to 0, and the next loop hides every grid
					// from page + 2 up to the end.
					for( int gc = page - 2; gc > -1; gc-- ) {
						((UIMCSGridSchool)grids[gc]).gameObject.SetActive(false);
					}
					for( int gc = page + 2; gc < grids.Count; gc++ ) {
						((UIMCSGridSchool)grids[gc]).gameObject.SetActive(false);
					}
				}
			}
			this.lastVisibePage = page;
			this.lastScrollY = scrollPanel.transform.localPosition.y;
		} else {
			// The position did not change this frame. After more than 0.5 s of this, OnEndScroll
			// fires once, and it is re-armed by the next movement.
			stoppedScrollElasped += Time.deltaTime;
			if (needFireOnEndScroll && stoppedScrollElasped > 0.5f) {
				needFireOnEndScroll = false;
				OnEndScroll ();
			}
		}
	}
	void OnEndScroll() {
	}

	/// <summary>
	/// Coroutine for Filling grids
	/// </summary>
	/// <returns>The fill grids.</returns>
	/// <param name="schoolCellInfo">School cell info.</param>
	/// <param name="queryType">Query type.</param>
	public IEnumerator coFillGrids( List<SchoolCellInfo> schoolCellInfo, UIMCSMessageSchoolSelectBox.QueryType queryType ) {

		//Clear grids and its cells
		foreach( UIMCSGridSchool g in transform.GetComponentsInChildren<UIMCSGridSchool>()) {
			GameObject.Destroy(g.gameObject);
		}
		this.grids.Clear ();
		GetComponent<UIDraggablePanel> ().ResetPosition ();

		//Calculate cell count 
		print ("coFillGrids");
		// The counter is read, not incremented, here. In this file only cancel changes it, so only
		// cancel stops a running fill at its next yield.
		int generation = fillGeneration;
		totalCellCount = schoolCellInfo.Count;

		state = STATE.settingup;
		
		//prepare grids
		gameObject.GetComponent<UIPanel> ().alpha = 0;
		// Must agree with the divisor in Update: one grid is CELL_MAX_NUM_IN_GRID rows of
		// cellHeight.
		pageHeight = CELL_MAX_NUM_IN_GRID * cellHeight;

		int localCnt = totalCellCount;
		// Example: 15 schools at 6 per grid give grids of 6, 6 and 3 cells. An empty list creates
		// no grids, and setup still reaches didSetup.
		while (localCnt > 0) {
			GameObject grid = NGUITools.AddChild (gameObject, BRANELORReusableGridPrefab);
			UIMCSGridSchool _grid = grid.GetComponent<UIMCSGridSchool> ();
			this.grids.Add (_grid);
			if (grids.Count > 1) {
				_grid.setAnchor ((UIMCSGridSchool)grids[grids.Count - 2]);
			}
			
			for( int gc = 0; gc < CELL_MAX_NUM_IN_GRID; gc++ ) {
				if( localCnt <= 0 ) {
					break; 
				}
				// Each cell gets its running index, the query type, and the Id and FieldName of
				// the entry at that index.
				_grid.addCell(totalCellCount-localCnt, queryType, schoolCellInfo[totalCellCount-localCnt].Id, schoolCellInfo[totalCellCount-localCnt].FieldName);
				localCnt--;
			}
			_grid.gameObject.GetComponent<UIGrid>().Reposition();
			// Grids are built inactive. toggleGrid and later Update decide which ones are shown.
			_grid.gameObject.SetActive(false);
			yield return null;
			if (generation != fillGeneration) {
				yield break;
			}
		}

		toggleGrid();	//turn on,off
		
		gameObject.GetComponent<UIPanel> ().alpha = 1;
		
		state = STATE.didSetup;	//setup completed
	}

	/// <summary>
	/// Leaves only grids 0 and 1 active, the same set Update would keep for page 0.
	/// </summary>
	void toggleGrid() {
		for (int gc = 0; gc < grids.Count; gc++) {
			((UIMCSGridSchool)grids [gc]).gameObject.SetActive (false);
		}
		if (grids.Count == 0) {
			return;
		}
		((UIMCSGridSchool)grids [0]).gameObject.SetActive (true);
		if (grids.Count > 1) {
			((UIMCSGridSchool)grids [1]).gameObject.SetActive (true);
		}
	}
}
