/*
 * Builds a scrolling list of game entries as a stack of page grids holding up to
 * CELL_MAX_NUM_IN_GRID cells each, and keeps only the visible page and its neighbours active. The
 * coFillGrids coroutine creates grids and cells a frame at a time behind a loading panel, then
 * sets state to didSetup, which is what lets Update run. Update turns the panel's y position into
 * a page index, toggles grids when that page changes, and after half a second of stillness calls
 * OnEndScroll to load photos. cancel tears down a fill that has not finished.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class UIMCSScrollPanelCrossshock : MonoBehaviour {
    

    public int CELL_MAX_NUM_IN_GRID;
    public ArrayList grids;
    public GameObject BRANELORReusableGridPrefab;
    
    public float zeroYOffset = 0f;
    public float cellHeight = 0;
    public float pageHeight = 0;
    public int kNumRowInVisibleArea = 0;

    private int totalCellCount;

    public enum STATE
    {
        init,
        settingup,
        didSetup
    }

    /// <summary>
    /// Update returns early until this is didSetup; cancel acts only before that.
    /// </summary>
    public STATE state = STATE.init;

    public UIPanel loadingPanel;
    public UIPanel scrollPanel;

    private int lastVisibePage = -1;
    /// <summary>
    /// Starts at -1 so the first Update after a fill sees a change, unless y is exactly -1.
    /// </summary>
    private float lastScrollY = -1f;

    private float stoppedScrollElasped = 0f;

    private bool needFireOnEndScroll = true;


    void Awake()
    {
        grids = new ArrayList();
    }

    // Use this for initialization
    void Start () {
        scrollPanel = GetComponent<UIPanel>();
        state = STATE.init;
	}
    public void cancel() {
        if(state == STATE.init || state == STATE.settingup) {
            // Stopping by name only halts a fill that was started with StartCoroutine using the
            // same string.
            StopCoroutine("coFillGrids");
            foreach(Transform tm in this.transform) {
                GameObject.Destroy(tm.gameObject);
            }
            state = STATE.init;
        }
    }

    private void Update() {

        if( state != STATE.didSetup ) return;

        if(lastScrollY != scrollPanel.transform.localPosition.y) {
            stoppedScrollElasped = 0f;
            needFireOnEndScroll = true;

            // The (int) cast truncates toward zero. Example: zeroYOffset 0, 5 visible rows,
            // cellHeight 100 and pageHeight 1000 at y 700 give (700 + 500) / 1000 = 1.2, so page
            // 1.
            int curPage = (int)((scrollPanel.transform.localPosition.y - zeroYOffset + (float)((float)kNumRowInVisibleArea * cellHeight)) / pageHeight);
            // Values between -1 and 0 truncate to page 0. A negative page skips the toggling but
            // is still stored in lastVisibePage.
            if( curPage >= 0 ) {
                if(lastVisibePage != curPage) {
                    // ACTIVE CURRENT PAGE
                    if( curPage < grids.Count ) {
                        ((UIMCSGridCrossshock)grids[curPage]).gameObject.SetActive(true);
                    }
                    // ACTIVE PREV PAGE IF ANY
                    if( curPage-1 > -1 && (curPage-1) < grids.Count ) {
                        print("currentPage:"+curPage+" grid count("+grids.Count+")");
                        ((UIMCSGridCrossshock)grids[curPage-1]).gameObject.SetActive(true);
                    }
                    // ACTIVE NEXT PAGE
                    if( curPage +1 < grids.Count && curPage +1 > 0 ) {
                        ((UIMCSGridCrossshock)grids[curPage+1]).gameObject.SetActive(true);
                    }

                    // Together with the next loop, this deactivates every grid outside current ±1,
                    // so at most three grids stay active.
                    for(int p = curPage-2; p>-1;p--) {
                        ((UIMCSGridCrossshock)grids[p]).gameObject.SetActive(false);
                    }
                    for(int p = curPage+2; p<grids.Count;p++) {
                        ((UIMCSGridCrossshock)grids[p]).gameObject.SetActive(false);
                    }
                }
            }
            lastVisibePage = curPage;
            lastScrollY = scrollPanel.transform.localPosition.y;

        } else {
            stoppedScrollElasped += Time.deltaTime;
            // Fires once per stop, after more than 0.5 seconds without movement; the next move
            // rearms needFireOnEndScroll.
            if (needFireOnEndScroll && stoppedScrollElasped > 0.5f)
            {
                needFireOnEndScroll = false;
                OnEndScroll();
            }
        }
    }

    private bool isValidPage(int page)
    {
        return (page >= 0 && page < grids.Count);
    }

    int lastPhotoLoadedPage = -1;
    private void OnEndScroll()
    {
        // Loads the photos of the current page and its neighbours.
        if (isValidPage(lastVisibePage) && lastPhotoLoadedPage != lastVisibePage)
        {
            //load images of current
            ((UIMCSGrid)grids[lastVisibePage]).loadPhoto();
            //load images of prev
            if (lastVisibePage - 1 > -1 && isValidPage(lastVisibePage - 1))
            {
                ((UIMCSGrid)grids[lastVisibePage - 1]).loadPhoto();
            }

            //load images of next
            if (lastVisibePage + 1 < grids.Count && isValidPage(lastVisibePage + 1))
            {
                ((UIMCSGrid)grids[lastVisibePage + 1]).loadPhoto();
            }
        }

        // Recorded even when the page was invalid, so a later stop on the same page loads nothing.
        lastPhotoLoadedPage = lastVisibePage;
    }


    /// <summary>
    /// gameList only sets the cell count. Each cell's data is read from
    /// CrossShockManager.instance.gameList at the same index, so that list must hold at least as
    /// many entries.
    /// </summary>
    public IEnumerator coFillGrids(List<CrossshockGameInfo> gameList)
    {
        BRANELORSysUtil.deleteChildren<UIMCSGrid>(transform);

        
        

        grids.Clear();
        GetComponent<UIScrollView>().ResetPosition();

        totalCellCount = gameList.Count;
        state = STATE.settingup;
        GetComponent<UIPanel>().alpha = 0f;

        pageHeight = CELL_MAX_NUM_IN_GRID * cellHeight;

        UIMCSGridCrossshock lastGrid = null;

        loadingPanel.gameObject.SetActive(true);

        yield return null;


        bool isInviteAdded = false;
        bool isSqureAdded = false;

        

        // i counts the entries still to place, and the inner loop decrements it, so each pass
        // builds one grid. For example, 23 entries at 10 per grid give grids of 10, 10 and 3
        // cells; zero entries give no grid.
        for(int i = totalCellCount; i > 0;)
        {
            GameObject grid = NGUITools.AddChild(gameObject, BRANELORReusableGridPrefab);
            UIMCSGridCrossshock gridObj = grid.GetComponent<UIMCSGridCrossshock>();
            lastGrid = gridObj;
            grids.Add(gridObj);

            //grid page anchoring
            if(grids.Count > 1) {
                gridObj.setAnchor((UIMCSGrid)(grids[grids.Count - 2]), -0.5f);
            }

            for(int j = 0; j < CELL_MAX_NUM_IN_GRID; j++)
            {
                //cell addition
                if (i <= 0)
                {
                    break;
                }
                
                gridObj.addCell(totalCellCount - i, CrossShockManager.instance.gameList[totalCellCount - i]);
                        
                i--;

               yield return null;
            }

            yield return null;
            grid.GetComponent<UIGrid>().Reposition();
        }

        loadingPanel.gameObject.SetActive(false);

        //add rest
        if (lastGrid != null)
        {
            // Both flags stay false in this method, so offset is 0.
            int offset = 0;
            if (isSqureAdded) offset++;
            if (isInviteAdded) offset++;
                        
            // Pads a short list with empty cells: 3 entries and 5 visible rows add 2 null cells to
            // the last grid.
            if (lastGrid && (gameList.Count + offset) < kNumRowInVisibleArea)
            {
                for (int i = 0; i < kNumRowInVisibleArea - (gameList.Count + offset); i++)
                {
                    lastGrid.addNullCell();
                }
            }
           
            yield return null;
            lastGrid.gameObject.GetComponent<UIGrid>().Reposition();
        }

        GetComponent<UIPanel>().alpha = 1f;
        // These resets make the first Update treat the panel as moved, and they let the next stop
        // load photos again.
        lastScrollY = -1f;
        lastPhotoLoadedPage = -1;
        state = STATE.didSetup;


    }
}
