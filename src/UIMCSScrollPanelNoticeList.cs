/*
 * Lists notices as a scrolling stack of page grids, each holding up to CELL_MAX_NUM_IN_GRID cells,
 * which the coFillGrids coroutine builds a frame at a time. Setting state to didSetup at the end
 * of the fill starts Update. Update converts the panel's y position into a page, keeps that page
 * and its neighbours active, and after half a second of stillness calls OnEndScroll to load their
 * photos. cancel discards an unfinished fill.
 */
using UnityEngine;
using System;
using System.Collections;

public class UIMCSScrollPanelNoticeList : MonoBehaviour {
    

    public int CELL_MAX_NUM_IN_GRID;
    public ArrayList grids;
    public GameObject BRANELORReusableGridPrefab;
    
    public float zeroYOffset = 0f;
    public float cellHeight = 0;
    public float pageHeight = 0;
    /// <summary>
    /// Shifts the page boundary in Update and is the row count that a short list is padded up to.
    /// </summary>
    public int kNumRowInVisibleArea = 0;

    private int totalCellCount;

    public enum STATE
    {
        init,
        settingup,
        didSetup
    }

    public STATE state = STATE.init;

    public UIPanel loadingPanel;
    public UIPanel scrollPanel;

    private int lastVisibePage = -1;
    /// <summary>
    /// -1 on start and after each fill, so the next Update counts as a scroll change.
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
        // A completed list is not torn down here.
        if(state == STATE.init || state == STATE.settingup) {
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

            // Example: zeroYOffset -50, 6 visible rows, cellHeight 60 and pageHeight 480 at y 200
            // give (200 + 50 + 360) / 480 ≈ 1.27, so page 1.
            int curPage = (int)((scrollPanel.transform.localPosition.y - zeroYOffset + (float)((float)kNumRowInVisibleArea * cellHeight)) / pageHeight);
            // Results from -1 up to 0 truncate to page 0. A negative page skips the toggling but
            // is still stored.
            if( curPage >= 0 ) {
                if(lastVisibePage != curPage) {
                    // ACTIVE CURRENT PAGE
                    if( curPage < grids.Count ) {
                        ((UIMCSGrid)grids[curPage]).gameObject.SetActive(true);
                    }
                    // ACTIVE PREV PAGE IF ANY
                    if( curPage-1 > -1 && (curPage-1) < grids.Count ) {
                        print("currentPage:"+curPage+" grid count("+grids.Count+")");
                        ((UIMCSGrid)grids[curPage-1]).gameObject.SetActive(true);
                    }
                    // ACTIVE NEXT PAGE
                    if( curPage +1 < grids.Count && curPage +1 > 0 ) {
                        ((UIMCSGrid)grids[curPage+1]).gameObject.SetActive(true);
                    }

                    // The grids two or more pages above, and by the next loop those below, are
                    // deactivated, leaving at most three active.
                    for(int p = curPage-2; p>-1;p--) {
                        ((UIMCSGrid)grids[p]).gameObject.SetActive(false);
                    }
                    for(int p = curPage+2; p<grids.Count;p++) {
                        ((UIMCSGrid)grids[p]).gameObject.SetActive(false);
                    }
                }
            }
            lastVisibePage = curPage;
            lastScrollY = scrollPanel.transform.localPosition.y;

        } else {
            stoppedScrollElasped += Time.deltaTime;
            // needFireOnEndScroll lets this fire only once until the panel moves again.
            if (needFireOnEndScroll && stoppedScrollElasped > 0.5f)
            {
                needFireOnEndScroll = false;
                OnEndScroll();
            }
        }
    }

    private bool isValidPage(int page)
    {
        // Page 0 is valid here, so the first page loads through OnEndScroll.
        return (page >= 0 && page < grids.Count);
    }

    int lastPhotoLoadedPage = -1;
    private void OnEndScroll()
    {
        // Photos of the visible page and its neighbours load once scrolling stops, including after filling.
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

        // Stored even when no load happened.
        lastPhotoLoadedPage = lastVisibePage;
    }


    /// <summary>
    /// Each entry of notices becomes one cell, passed as a Hashtable, or as null if the entry is
    /// not one.
    /// </summary>
    public IEnumerator coFillGrids(ArrayList notices)
    {
        BRANELORSysUtil.deleteChildren<UIMCSGrid>(transform);

        
        

        grids.Clear();
        GetComponent<UIScrollView>().ResetPosition();

        
        totalCellCount = notices.Count;
        state = STATE.settingup;
        // Keeps the list invisible until every cell and the padding are placed.
        GetComponent<UIPanel>().alpha = 0f;

        // Example: 8 cells per grid and cellHeight 60 give pageHeight 480.
        pageHeight = CELL_MAX_NUM_IN_GRID * cellHeight;

        UIMCSGridNoticeList lastGrid = null;

        loadingPanel.gameObject.SetActive(true);

        yield return null;


        bool isInviteAdded = false;
        bool isSqureAdded = false;

        

        // Each pass builds one grid and decrements i once per cell. For example, 9 notices at 4
        // per grid give grids of 4, 4 and 1 cells; zero notices give none.
        for(int i = totalCellCount; i > 0;)
        {
            GameObject grid = NGUITools.AddChild(gameObject, BRANELORReusableGridPrefab);
            UIMCSGridNoticeList gridObj = grid.GetComponent<UIMCSGridNoticeList>();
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

                gridObj.addCell(totalCellCount - i, notices[totalCellCount - i] as Hashtable);
                        
                i--;

               yield return null;
            }

            yield return null;
            // Lays out the grid one frame after its last cell.
            grid.GetComponent<UIGrid>().Reposition();
        }

        loadingPanel.gameObject.SetActive(false);

        //add rest
        if (lastGrid != null)
        {
            int offset = 0;
            if (isSqureAdded) offset++;
            if (isInviteAdded) offset++;
                        
            // Both flags are false, so 2 notices and 6 visible rows add 4 null cells.
            if (lastGrid && (notices.Count + offset) < kNumRowInVisibleArea)
            {
                for (int i = 0; i < kNumRowInVisibleArea - (notices.Count + offset); i++)
                {
                    lastGrid.addNullCell();
                }
            }
           
            yield return null;
            lastGrid.gameObject.GetComponent<UIGrid>().Reposition();
        }

        GetComponent<UIPanel>().alpha = 1f;
        lastScrollY = -1f;
        // With this reset, the first stop after the fill loads photos even on the previously
        // loaded page.
        lastPhotoLoadedPage = -1;
        state = STATE.didSetup;


    }
}
