/*
 * Scrolling friend list that splits all friends into pages of CELL_MAX_NUM_IN_GRID cells, one
 * UIMCSGrid per page, each anchored under the previous page. show runs coSetupGrids only from the
 * init state, and the setup builds one page per frame. Calling cancel during setup destroys the
 * children and returns to init. Once setup is done, Update maps the panel's y position to a page
 * and keeps only that page and its neighbours active. After 0.5 s without movement, OnEndScroll
 * loads photos for those pages.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIMCSScrollPanel: MonoBehaviour {
	public int CELL_MAX_NUM_IN_GRID;
	
	int lastVisibePage = -1;	
	public ArrayList grids;
	public GameObject reusableGridPrefab;
	
	public float zeroYOffset;
	public float cellHeight;
	/// <summary>
	/// Computed in coSetupGrids as CELL_MAX_NUM_IN_GRID * cellHeight.
	/// </summary>
	public float pageHeight;
	
	public int kNumRowInVisibleArea;
	
	int totalFriendsNum;
	
	/// <summary>
	/// Starts at -1 so the first Update after setup normally takes the moved branch.
	/// </summary>
	float lastScrollY = -1;

	float stoppedScrollElasped = 0f;
	bool needFireOnEndScroll = true;
	int lastPhotoLoadedPage = -1;
	
	void Awake() {
		grids = new ArrayList();
	}	
	
	// Use this for initialization
	void Start () {
		// Update watches this panel's transform y to detect scrolling.
		scrollPanel = GetComponent<UIPanel>();
		state = STATE.init;
	}
	
	public enum STATE {
		init, settingup, didSetup
	}
	
	public STATE state;
	
	public UIPanel scrollPanel;
	
	public IEnumerator show() {			
					
		if( state == STATE.init ) {		
			yield return StartCoroutine( "coSetupGrids" );
		}
	}
	
	public void cancel() {
		// After setup, cancel does nothing; it only undoes a setup still in progress.
		if( state != STATE.didSetup ) {
			if( state == STATE.settingup ) {
				StopCoroutine("coSetupGrids");
				foreach(Transform t in transform) {
					Destroy(t.gameObject);	
				}
				grids.Clear();
				state = STATE.init;
			}			
		}
	}
	
	void Update() {
		if( state != STATE.didSetup ) return;
		
		if(lastScrollY != scrollPanel.transform.localPosition.y) {
			stoppedScrollElasped = 0f;
			needFireOnEndScroll = true;
			
			
			// Example: with zeroYOffset 0, cellHeight 100, kNumRowInVisibleArea 5 and pageHeight
			// 1000, y 1600 gives (1600+500)/1000 = 2.1, so page 2. The cast truncates toward zero,
			// so values between -1 and 0 also give page 0.
			int visiblePage = (int)( 
				( scrollPanel.transform.localPosition.y - zeroYOffset + kNumRowInVisibleArea * cellHeight ) / pageHeight 
			);	
			
			// The visible page and its neighbours are enabled, and pages two or more away are
			// disabled.
			if( visiblePage >= 0 && lastVisibePage != visiblePage ) {
				if(visiblePage < grids.Count) {
					((UIMCSGrid)grids[visiblePage]).gameObject.SetActive(true);
				}
				if(visiblePage-1>-1 && visiblePage-1 < grids.Count) {
					((UIMCSGrid)grids[visiblePage-1]).gameObject.SetActive(true);
				}
				if(visiblePage+1 < grids.Count && visiblePage+1 > 0) {
					((UIMCSGrid)grids[visiblePage+1]).gameObject.SetActive(true);
				}				
				
				for(int i=visiblePage-2;i>-1;i--) {
					((UIMCSGrid)grids[i] ).gameObject.SetActive(false);
				}
				
				for(int i=visiblePage+2;i<grids.Count;i++) {			
					((UIMCSGrid)grids[i]).gameObject.SetActive(false);
				}
			}
			// Recorded even when negative, which OnEndScroll then treats as nothing to load.
			lastVisibePage=visiblePage;
			lastScrollY = scrollPanel.transform.localPosition.y;			
		}
		else {			
			stoppedScrollElasped += Time.deltaTime;
			// Fires once per stop, because any new movement sets the flag again.
			if(needFireOnEndScroll && stoppedScrollElasped>0.5f) {
				needFireOnEndScroll = false;						
				OnEndScroll();				
			}
		}
	}
	
	void OnEndScroll() {
		// Page 0 is skipped here because its photos were loaded when setup finished.
		if( lastVisibePage>0 && lastPhotoLoadedPage != lastVisibePage ) {			
			((UIMCSGrid)grids[lastVisibePage]).loadPhoto();
			if(lastVisibePage-1>-1){
				((UIMCSGrid)grids[lastVisibePage-1]).loadPhoto();
			}
			if(lastVisibePage+1<grids.Count) {
				((UIMCSGrid)grids[lastVisibePage+1]).loadPhoto();
			}			
		}
		// Recorded even when nothing loaded, so the same page is not retried on the next stop.
		lastPhotoLoadedPage = lastVisibePage;
	}
	
	
	IEnumerator coSetupGrids() {
		totalFriendsNum = KakaoManager.instance.all_friends.Count;
		print ("coSetupGrids:" + totalFriendsNum );
					
		state = STATE.settingup;		
		(GetComponent<UIPanel>()).alpha = 0f;
		// Example: 10 cells of height 120 give pages 1200 high.
		pageHeight = CELL_MAX_NUM_IN_GRID * cellHeight;
		
		bool headerCellAdded = false;		
		// c counts the friends still to place. With 25 friends and 10 per page, the pages hold
		// friends 0-9, 10-19 and 20-24, so 3 grids are built. Zero friends builds no grid.
		for (int c = totalFriendsNum; c > 0; ) {
			GameObject grid = NGUITools.AddChild(gameObject, reusableGridPrefab);
			UIMCSGrid _grid = grid.GetComponent<UIMCSGrid>();
			grids.Add(_grid);
			if(grids.Count>1) {
				// Each page after the first is anchored to the page above it with offset -0.5.
				_grid.setAnchor( (UIMCSGrid)grids[grids.Count-2], -0.5f );
			}
				
			for (int i = 0; i < CELL_MAX_NUM_IN_GRID; i++) {			
				// The header cell goes only into the first page, ahead of friend 0, and does not
				// use up one of the page's slots.
				if(!headerCellAdded) {
					headerCellAdded = true;
					_grid.addHeadCell( 0 );
				}
				
				if(c<=0) break;
				// totalFriendsNum - c turns the countdown into ascending friend indexes starting
				// at 0.
				_grid.addCell(totalFriendsNum - c);								
				c--;
			}
			_grid.gameObject.GetComponent<UIGrid>().Reposition();
			// Each page stays inactive while it is built, and the yield spreads construction
			// across frames.
			_grid.gameObject.SetActive( false );
			yield return null;
		}
		// Leaves only the first two pages active until scrolling starts.
		toggleGrid();		
		(GetComponent<UIPanel>()).alpha = 1f;		
		if(grids.Count>0) {
			((UIMCSGrid)grids[0]).loadPhoto();
		}		
		// Update only begins paging once this state is set.
		state = STATE.didSetup;
	}
	
	void toggleGrid() {
		for(int i=0; i<grids.Count; i++) {
			((UIMCSGrid)grids[i]).gameObject.SetActive(false);
		}
		if(grids.Count>0) {
			((UIMCSGrid)grids[0]).gameObject.SetActive(true);
		}
		if(grids.Count>1) {
			((UIMCSGrid)grids[1]).gameObject.SetActive(true);
		}
	}
}
