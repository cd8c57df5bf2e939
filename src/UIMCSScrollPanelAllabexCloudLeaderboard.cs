/*
 * Builds a paged leaderboard list whose pages are switched on and off as it scrolls. coFillGrids
 * splits the logs across frames into grids of CELL_MAX_NUM_IN_GRID cells, anchors each grid to the
 * one before it, and sets state to didSetup when done. Update then maps the scroll position to a
 * page and keeps only that page and its neighbours active. After the position has held still for
 * half a second, OnEndScroll loads photos for those grids.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using P31RestKit;
using DorroRix;


public class UIMCSScrollPanelAllabexCloudLeaderboard : MonoBehaviour {
	public int CELL_MAX_NUM_IN_GRID;

	public enum STATE {
		init,
		settingup,
		didSetup
	}

	public ArrayList grids;
	public GameObject BRANELORReusableGridPrefab;
	public float zeroYOffset;
	public float cellHeight;
	public float pageHeight;

	private int totalCellCount;
	public int kNumRowInVisibleArea;
	public STATE state = STATE.init;
	public UIPanel loadingPanel;

	private int lastVisibePage = -1;
	/// <summary>
	/// Starts at -1, so the first Update after setup normally takes the moving branch and computes
	/// a page.
	/// </summary>
	private float lastScrollY = -1;

	/// <summary>
	/// Counts the seconds the position has stayed unchanged. needFireOnEndScroll lets OnEndScroll
	/// fire once per stop and is set again by any movement.
	/// </summary>
	private float stoppedScrollElasped;
	private bool needFireOnEndScroll = true;

	void Awake() {
		grids = new ArrayList();
	}

	public UIPanel scrollPanel;
	void Start () {
		scrollPanel = GetComponent<UIPanel>();
		state = STATE.init;
	}

	/// <summary>
	/// Acts only before setup has finished, and then destroys every child, including the grids.
	/// </summary>
	public void cancel() {
		if( state == STATE.init ||	state == STATE.settingup ) {
			base.StopCoroutine("coFillGrids");
			foreach( Transform aTransform in transform ) {
				Object.Destroy( aTransform.gameObject );
			}
			state = STATE.init;
		}
	}

	void Update() {
		if( state != STATE.didSetup ) {
			return;
		}

		if( lastScrollY != scrollPanel.transform.localPosition.y ) {
			stoppedScrollElasped =0f;

			needFireOnEndScroll = true;
			// With zeroYOffset 0, five visible rows, cellHeight 100 and pageHeight 1000, y = 650
			// gives (650 + 500) / 1000 = 1.15, which truncates to page 1.
			int currentPage = (int)(( scrollPanel.transform.localPosition.y - zeroYOffset + (kNumRowInVisibleArea * cellHeight))/pageHeight );

			// The current page and the pages on either side are activated, and grids two or more
			// pages away are deactivated.
			if( currentPage >= 0 && lastVisibePage != currentPage ) {

				int iGridIdx;
				if( currentPage < grids.Count ) {
					((UIMCSGridAllabexCloudLeaderboard)grids[currentPage]).gameObject.SetActive(true);
				}

				iGridIdx = currentPage - 1;
				if( iGridIdx > -1 && iGridIdx < grids.Count ) {
					print ( "currentPage:" + currentPage + " grid count(" + grids.Count + ")");
					((UIMCSGridAllabexCloudLeaderboard)grids[iGridIdx]).gameObject.SetActive(true);
				}

				iGridIdx = currentPage + 1;
				if( iGridIdx < grids.Count && iGridIdx > 0 ) {
					((UIMCSGridAllabexCloudLeaderboard)grids[iGridIdx]).gameObject.SetActive(true);
				}

				for( iGridIdx = currentPage - 2; iGridIdx > -1; iGridIdx-- ) {
					((UIMCSGridAllabexCloudLeaderboard)grids[iGridIdx]).gameObject.SetActive(false);
				}

				for( iGridIdx = currentPage + 2; iGridIdx < grids.Count; iGridIdx++ ) {
					((UIMCSGridAllabexCloudLeaderboard)grids[iGridIdx]).gameObject.SetActive(false);
				}
			}
			lastVisibePage = currentPage;
			lastScrollY = scrollPanel.transform.localPosition.y;

		} else {
			// Stillness only builds up while the position is unchanged; more than 0.5 s of it
			// counts as the end of a scroll.
			stoppedScrollElasped += Time.deltaTime;
			if( needFireOnEndScroll && stoppedScrollElasped > 0.5f ) {
				needFireOnEndScroll = false;
				OnEndScroll();
			}
		}
	}

	/// <summary>
	/// Page 0 is excluded; coFillGrids loads grid 0's photos itself.
	/// </summary>
	bool isValidPage( int page ) {
		return (page > 0 && page < grids.Count );
	}

	int lastPhotoLoadedPage = -1;

	void OnEndScroll() {
		if( isValidPage( lastVisibePage ) && lastVisibePage > 0 ) {
			// Skips reloading when this page was already handled at the previous stop.
			if( lastPhotoLoadedPage != lastVisibePage ) {
				((UIMCSGrid)grids[lastVisibePage]).loadPhoto();
				int iGridIdx;
				iGridIdx = lastVisibePage -1;
				if( iGridIdx > -1 && isValidPage( iGridIdx ) ) {
					((UIMCSGrid)grids[iGridIdx]).loadPhoto();
				}

				iGridIdx = lastVisibePage +1;
				if( iGridIdx < grids.Count && isValidPage( iGridIdx ) ) {
					((UIMCSGrid)grids[iGridIdx]).loadPhoto();
				}
			}
		}
		lastPhotoLoadedPage = lastVisibePage;
	}
	

	 public IEnumerator coFillGrids( ArrayList logs  ) {
		   bool refreshCache = BRANELORCacheUtil.needRefreshCache( "cache_profile");

		    // Old grids are removed and the scroll is reset, so that indices into grids match the
		    // new pages.
		    BRANELORSysUtil.deleteChildren<UIMCSGrid>(transform);
		    grids.Clear();
		    GetComponent<UIScrollView>().ResetPosition();

		    totalCellCount = logs.Count;
		    state = STATE.settingup;

		    // The panel stays transparent until every cell is placed, and pageHeight must match
		    // the grid size for the page maths in Update.
		    GetComponent<UIPanel>().alpha = 0;
		    pageHeight = CELL_MAX_NUM_IN_GRID * cellHeight;

		    UIMCSGridAllabexCloudLeaderboard lastGrid = null;
			loadingPanel.gameObject.SetActive(true);

				// Lets a frame pass so the loading panel appears before work starts.
				yield return null;

			bool isInviteAdded = false;
			bool isSqureAdded = false;
			// 23 logs with 10 cells per grid give grids of 10, 10 and 3 cells, with cell indices 0
			// to 22 and one frame spent on each cell.
			for( int cells_left = totalCellCount ; cells_left > 0; ) {
		   	 	GameObject grid = NGUITools.AddChild(gameObject, BRANELORReusableGridPrefab);
				UIMCSGridAllabexCloudLeaderboard uiGrid = grid.GetComponent<UIMCSGridAllabexCloudLeaderboard>();
				lastGrid = uiGrid;
				grids.Add(uiGrid);

				if( grids.Count > 1 ) {
		   	 		uiGrid.setAnchor( (UIMCSGridAllabexCloudLeaderboard)grids[grids.Count-2], -0.5f);
				}
			   	for( int j = 0; j < CELL_MAX_NUM_IN_GRID; j++ ) {
					if( cells_left <= 0 ) {
						break;
					}
				   uiGrid.addCell( totalCellCount - cells_left, logs[totalCellCount - cells_left] as Hashtable, refreshCache);
				   	cells_left--;
				   	yield return null;
			   	}
				yield return null;
				uiGrid.gameObject.GetComponent<UIGrid>().Reposition();
		   }
		   loadingPanel.gameObject.SetActive(false);

		   if( lastGrid != null ) {
				int offset = 0;
				if( isSqureAdded ) {
					offset++;
				}

				if( isInviteAdded ) {
					offset++;
				}

			   // Pads the last grid with null cells up to the number of visible rows: 3 logs and
			   // five visible rows add two.
			   if( lastGrid && (logs.Count + offset) < kNumRowInVisibleArea ) {
				   for( int j = 0; j < (kNumRowInVisibleArea - (logs.Count + offset)); j++ ) {
					   lastGrid.addNullCell();
				   }
			   }
			   yield return null;
			   lastGrid.gameObject.GetComponent<UIGrid>().Reposition();
		   }

		   GetComponent<UIPanel>().alpha = 1;


		   // load first grid's image immediately, skip the unvisible  
		   if( grids.Count > 0 ) {
			  ((UIMCSGrid)grids[0]).loadPhoto();
			}

		   // Only from this point does Update start tracking the scroll.
		   state = STATE.didSetup;
	 }

}
