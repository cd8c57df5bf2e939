/*
 * Builds a scrolling list with one cell per entry of app_friends_users, split into page grids of
 * CELL_MAX_NUM_IN_GRID cells that the coFillGrids coroutine creates a frame at a time. Once state
 * reaches didSetup, Update maps the panel's y position to a page and keeps that page and its
 * neighbours active. After half a second of stillness, Update calls OnEndScroll to load photos.
 * The first page's photos are requested directly at the end of the fill.
 */
using UnityEngine;
using System;
using System.Collections;

public class UIMCSScrollPanelFriendHelp : MonoBehaviour {
    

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

    public STATE state = STATE.init;

    public UIPanel loadingPanel;
    public UIPanel scrollPanel;

    private int lastVisibePage = -1;
    /// <summary>
    /// coFillGrids here does not reset this, so after a refill Update reacts only once y differs
    /// from the last recorded value.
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
        // A finished list is kept. Only an empty or part-built one is destroyed and returned to
        // init.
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
            // Example: zeroYOffset 100, 4 visible rows, cellHeight 50 and pageHeight 500 at y 1000
            // give (1000 - 100 + 200) / 500 = 2.2, so page 2.
            int curPage = (int)((scrollPanel.transform.localPosition.y - zeroYOffset + (float)((float)kNumRowInVisibleArea * cellHeight)) / pageHeight);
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

                    // This loop and the next deactivate every grid two or more pages away on
                    // either side.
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
            // Stillness must last more than 0.5 seconds, and the flag limits this to one call per
            // stop.
            if (needFireOnEndScroll && stoppedScrollElasped > 0.5f)
            {
                needFireOnEndScroll = false;
                OnEndScroll();
            }
        }
    }

    private bool isValidPage(int page)
    {
        // Page 0 is rejected, so OnEndScroll never loads it. The first grid's photos come only
        // from the call at the end of coFillGrids.
        return (page > 0 && page < grids.Count);
    }

    int lastPhotoLoadedPage = -1;
    private void OnEndScroll()
    {
        // On page 1 the previous page, 0, fails isValidPage, so only pages 1 and 2 load.
        if (isValidPage(lastVisibePage) && lastVisibePage>0 && lastPhotoLoadedPage != lastVisibePage)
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

        // Set even when nothing was loaded, so a later stop on the same page loads nothing.
        lastPhotoLoadedPage = lastVisibePage;
    }


    /// <summary>
    /// Reads the profile cache flag once and passes it to every cell, so all cells of one fill
    /// share the same refresh decision.
    /// </summary>
    public IEnumerator coFillGrids( )
    {
        bool refreshCache = BRANELORCacheUtil.needRefreshCache("cache_profile");

        BRANELORSysUtil.deleteChildren<UIMCSGrid>(transform);

        

        grids.Clear();
        GetComponent<UIScrollView>().ResetPosition();

        // Cells receive only their index and the cache flag, not the entry itself.
        totalCellCount = KakaoManager.instance.app_friends_users.Count;
        state = STATE.settingup;
        GetComponent<UIPanel>().alpha = 0f;

        pageHeight = CELL_MAX_NUM_IN_GRID * cellHeight;

        UIMCSGrid lastGrid = null;

        loadingPanel.gameObject.SetActive(true);

        yield return null;


        bool isInviteAdded = false;
        bool isSqureAdded = false;

        

        // Each pass builds one grid. For example, 12 friends at 5 per grid give grids of 5, 5 and
        // 2 cells; with no friends, no grid is made and page 0 is never loaded.
        for(int i = totalCellCount; i > 0;)
        {
            GameObject grid = NGUITools.AddChild(gameObject, BRANELORReusableGridPrefab);
            UIMCSGrid gridObj = grid.GetComponent<UIMCSGrid>();
            lastGrid = gridObj;
            grids.Add(gridObj);

            //grid page anchoring
            if(grids.Count > 1) {
                // If the earlier grid is not a UIMCSGrid, as gives null here rather than throwing.
                gridObj.setAnchor((grids[grids.Count - 2] as UIMCSGrid), -0.5f);
            }

            // Adds one cell per frame. The cast to UIMCSGridFriendHelp inside throws unless the
            // prefab's grid is that type.
            for(int j = 0; j < CELL_MAX_NUM_IN_GRID; j++)
            {
                //cell addition
                if (i <= 0)
                {
                    break;
                }

                ((UIMCSGridFriendHelp)gridObj).addCell(totalCellCount - i, refreshCache);
                        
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
            int offset = 0;
            if (isSqureAdded) offset++;
            if (isInviteAdded) offset++;
                        
            // Both flags are still false, so 2 friends and 6 visible rows add 4 null cells.
            if (lastGrid && (KakaoManager.instance.app_friends_users.Count + offset) < kNumRowInVisibleArea)
            {
                for (int i = 0; i < kNumRowInVisibleArea - (KakaoManager.instance.app_friends_users.Count + offset); i++)
                {
                    lastGrid.addNullCell();
                }
            }
           
            yield return null;
            lastGrid.gameObject.GetComponent<UIGrid>().Reposition();
        }

        GetComponent<UIPanel>().alpha = 1f;

        // Page 0 is loaded here because isValidPage keeps OnEndScroll from ever loading it.
        if (grids.Count > 0) ((UIMCSGrid)grids[0]).loadPhoto();

        state = STATE.didSetup;


    }
}
