/// <summary>
/// UI BRANELOR scroll panel vs battle log.
/// Control the grid and cell
/// </summary>

using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lists one cell per entry of the logs passed to coFillGrids in paged grids, switching grids on
/// and off as the panel scrolls and loading photos only around the page where scrolling stops.
/// </summary>
public class UIMCSScrollPanelVSBattleLog : MonoBehaviour {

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

	public UIPanel loadingPanel;
	public UIPanel scrollPanel;

	int lastVisibePage = -1;
	float lastScrollY = -1;
	float stoppedScrollElasped = 0;
	bool needFireOnEndScroll = true;

	/// <summary>
	/// Page whose photos OnEndScroll last handled. It keeps repeated stops on one page from loading
	/// again.
	/// </summary>
	int lastPhotoLoadedPage = -1;

	void Awake() {
		grids = new ArrayList ();
	}
	void Start ()
	{
		scrollPanel = GetComponent<UIPanel> ();
		state = STATE.init;
	}
	

	public void cancel() {
		// Only a build that is still unfinished is torn down. Set-up grids are kept.
		if (state == STATE.settingup || state == STATE.init) {
			StopCoroutine ("coFillGrids");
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
			// Example: pageHeight 600 (6 cells of 100), 4 visible rows, zeroYOffset 0 and Y 1400
			// give (1400 + 400) / 600 = 3, so grids 2 to 4 are activated.
			int page = (int)((scrollPanel.transform.localPosition.y - zeroYOffset + kNumRowInVisibleArea * cellHeight) / pageHeight);
			if (page >= 0) {
				if ( this.lastVisibePage != page) {
					if (page < grids.Count) {
						((UIMCSGrid)grids[page]).gameObject.SetActive(true);
					}
					if (page - 1 > -1 && page - 1 < grids.Count) {
						print("currentPage:"+page+" grid count("+grids.Count+")");
						((UIMCSGrid)grids[page - 1]).gameObject.SetActive(true);
					}
					if (page + 1 < grids.Count && page + 1 > 0) {
						((UIMCSGrid)grids[page + 1]).gameObject.SetActive(true);
					}
					// Hides grids from page - 2 down to 0, and the following loop hides grids from
					// page + 2 to the end.
					for( int gc = page - 2; gc > -1; gc-- ) {
						((UIMCSGrid)grids[gc]).gameObject.SetActive(false);
					}
					for( int gc = page + 2; gc < grids.Count; gc++ ) {
						((UIMCSGrid)grids[gc]).gameObject.SetActive(false);
					}
				}
			}
			this.lastVisibePage = page;
			this.lastScrollY = scrollPanel.transform.localPosition.y;
		} else {
			// No movement this frame. After more than 0.5 s of stillness, OnEndScroll runs once
			// until the panel moves again.
			stoppedScrollElasped += Time.deltaTime;
			if (needFireOnEndScroll && stoppedScrollElasped > 0.5f) {
				needFireOnEndScroll = false;
				OnEndScroll ();
			}
		}
	}
	bool isValidPage(int page) {
		// Page 0 is excluded, because grid 0's photos are loaded at the end of coFillGrids.
		return page > 0 && page < grids.Count;
	}
	void OnEndScroll() {
		// Example: with 4 grids and page 3, photos load for grids 3 and 2. Grid 4 does not exist,
		// so nothing is loaded for it.
		if (isValidPage(lastVisibePage) && lastVisibePage > 0 && this.lastPhotoLoadedPage != lastVisibePage) {
			((UIMCSGrid)grids[lastVisibePage]).loadPhoto();
			if (lastVisibePage - 1 > -1 && isValidPage(lastVisibePage - 1)) {
				((UIMCSGrid)grids[lastVisibePage - 1]).loadPhoto();
			}
			if (lastVisibePage + 1 <grids.Count && isValidPage(lastVisibePage + 1)) {
				((UIMCSGrid)grids[lastVisibePage + 1]).loadPhoto();
			}
		}
		// Updated even when no photos were loaded, so stopping again on the same page does
		// nothing.
		this.lastPhotoLoadedPage = lastVisibePage;
	}

	/// <summary>
	/// Coroutine for Filling grids
	/// </summary>
	/// <returns>The fill grids.</returns>
	/// <param name="logs">Logs.</param>
	public IEnumerator coFillGrids(ArrayList logs) {
		//refreshing cache inforamtion
		bool refreshCache = BRANELORCacheUtil.needRefreshCache ("cache_profile");

		//Clear grids and its cells
		BRANELORSysUtil.deleteChildren<UIMCSGrid>(transform);

		this.grids.Clear ();
		GetComponent<UIScrollView> ().ResetPosition ();

		//Calculate cell count 
		totalCellCount = logs.Count;

		state = STATE.settingup;
		
		//prepare grids
		gameObject.GetComponent<UIPanel> ().alpha = 0;
		pageHeight = CELL_MAX_NUM_IN_GRID * cellHeight;

		UIMCSGridVSBattleLog lastGrid = null;

		// The loading panel is shown for the duration of the build. The yield lets it render
		// before the grids are built.
		loadingPanel.gameObject.SetActive (true);
		yield return null;

		bool isInviteAdded = false;
		bool isSqureAdded = false;
		int localCnt = totalCellCount;
		while (localCnt > 0) {
			GameObject grid = NGUITools.AddChild (gameObject, BRANELORReusableGridPrefab);
			UIMCSGridVSBattleLog _grid = grid.GetComponent<UIMCSGridVSBattleLog> ();
			lastGrid = _grid;
			this.grids.Add (_grid);
			if (grids.Count > 1) {
				// Each new grid is anchored to the previous one, with -0.5f as the extra argument.
				_grid.setAnchor ((UIMCSGridVSBattleLog)grids[grids.Count - 2], -0.5f);
			}

			for( int gc = 0; gc < CELL_MAX_NUM_IN_GRID; gc++ ) {
				if( localCnt <= 0 ) {
					break;
				}
				// Each log entry is passed as a Hashtable. An entry of any other type reaches
				// addCell as null through the as cast.
				_grid.addCell(totalCellCount-localCnt, logs[totalCellCount - localCnt] as Hashtable, refreshCache);
				localCnt--;
				// Cells are added one per frame. The extra yield after each grid delays its
				// Reposition by one more frame.
				yield return null;
			}
			yield return null;
			_grid.gameObject.GetComponent<UIGrid>().Reposition();
		}

		loadingPanel.gameObject.SetActive (false);

		if (lastGrid != null) { 
			int offset = 0;
			if (isSqureAdded){offset ++;}
			if (isInviteAdded){offset ++;}
			// Pads short logs up to kNumRowInVisibleArea rows. Example: 2 logs, offset 0 and 5
			// visible rows add 3 null cells to the last grid.
			if (lastGrid && logs.Count + offset < kNumRowInVisibleArea) {
				for( int i = 0; i < (kNumRowInVisibleArea - (logs.Count+offset)); i++ ) {
					lastGrid.addNullCell();
				}
			}
			yield return null;
			// Repositions the last grid again so that the added null cells are laid out.
			lastGrid.gameObject.GetComponent<UIGrid>().Reposition();
		}
		
		gameObject.GetComponent<UIPanel>().alpha = 1;
		// Only grid 0's photos are loaded here. The other grids load theirs through OnEndScroll.
		if( grids.Count > 0 ) {
			((UIMCSGrid)grids[0]).loadPhoto();
		}
		// Update does nothing until this point, so no grid switching or photo loading happens
		// during the build.
		state = STATE.didSetup;	//setup completed
	}
}
