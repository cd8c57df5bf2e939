/*
 * Builds the PvP ranking list in pages and shows only the pages near the current scroll position.
 * coFillGrids clears earlier pages and fills new grids one row per frame from the leaderboard.
 * When BRANELORPvpRankingBattlePanelController's My_Extra is non-empty, it adds a cut line and the
 * player's own row last. After state reaches didSetup, Update activates the current page and its
 * two neighbours and deactivates the rest. Once the panel has been still for half a second,
 * OnEndScroll requests photos for that neighbourhood. cancel stops and clears a build that has not
 * finished.
 */
using UnityEngine;
using System.Collections;

public class UIMCSScrollPanelRankingPvp : MonoBehaviour
{
	public int CELL_MAX_NUM_IN_GRID;
	/// <summary>
	/// Pages in build order; Update and OnEndScroll index it by page number.
	/// </summary>
	public ArrayList grids;
	public GameObject BRANELORReusableGridPrefab;
	public float zeroYOffset = 0.0f;
	public float cellHeight = 0.0f;
	/// <summary>
	/// Set by coFillGrids to rows per grid times cellHeight before any page is built.
	/// </summary>
	public float pageHeight = 0.0f;
	public int kNumRowInVisibleArea = 0;	
	/// <summary>
	/// Leaderboard count, plus 2 for the cut line and the player's row when My_Extra has an entry.
	/// </summary>
	private int totalCellCount = 0;
	public enum STATE
	{
		init,
		settingup,
		didSetup
	};
	
	public STATE state = STATE.init;
	public UIPanel loadingPanel;
	public UIPanel scrollPanel;
	
	
	// scroll manager
	private int lastVisibePage = -1;
	/// <summary>
	/// Begins at -1 so that the first frame after setup is normally treated as a scroll.
	/// </summary>
	private float lastScrollY = -1.0f;
	private float stoppedScrollElasped = 0.0f;
	private bool needFireOnEndScroll = true;
	/// <summary>
	/// The last page whose surroundings had photos requested; -1 means none yet.
	/// </summary>
	private int lastPhotoLoadedPage = -1;
	
	void Awake()
	{
		grids = new ArrayList();
	}
	
	// Use this for initialization
	void Start()
	{
		scrollPanel = GetComponent<UIPanel>();
		state = STATE.init;
	}
	
	// remove all childrend and start from scratch. also, cancell co-intep like fetching images
	public void cancel()
	{
		// Cleanup applies only before setup completes; a built list survives cancel.
		if((state == STATE.init) || (state == STATE.settingup))
		{
			// Stopping by name only affects a run started with the string form of StartCoroutine.
			StopCoroutine("coFillGrids");            
			
			foreach (Transform child in transform)
			{    
				Destroy(child.gameObject);
			}
			
			state = STATE.init;
		}
	}
	
	void Update()
	{
		if(state == STATE.didSetup)
		{
			if(lastScrollY != scrollPanel.transform.localPosition.y)
			{
				stoppedScrollElasped = 0.0f;
				needFireOnEndScroll = true;
				
				// Worked: y = 500, zeroYOffset = 0, 3 visible rows of height 100 and pageHeight
				// 400 give (500 + 300) / 400 = 2, so page 2 is current.
				int currentPage = (int) ((scrollPanel.transform.localPosition.y - zeroYOffset + (kNumRowInVisibleArea*cellHeight)) / pageHeight );
				// Pages are toggled only when the index changes and is not negative.
				if(currentPage >= 0 && lastVisibePage != currentPage)
				{
					
					if((currentPage-1 > -1 ) && ( currentPage-1 < grids.Count) )
					{
						print("currentPage:" + currentPage + " grid count("+grids.Count+")");
						((UIMCSGrid)grids[currentPage-1]).gameObject.SetActive(true);
					}				
					
					if(currentPage < grids.Count)
						((UIMCSGrid)grids[currentPage]).gameObject.SetActive(true);
					
					// The next-page check below never targets page 0.
					if((currentPage+1 < grids.Count ) && ( (currentPage+1) > 0) )
					{
						((UIMCSGrid)grids[currentPage+1]).gameObject.SetActive(true);
					}	
					
					// deactivate every girds except current, current-1, current + 1
					for(int i = currentPage - 2 ; i > -1; i--)
						((UIMCSGrid)grids[i]).gameObject.SetActive(false);
					
					// With the loop above, every page outside current - 1 to current + 1 is
					// deactivated; for example, page 3 of 6 keeps pages 2, 3 and 4.
					for(int i = currentPage + 2 ; i < grids.Count; i++)
						((UIMCSGrid)grids[i]).gameObject.SetActive(false);
				}
				
				
				// Updated even for a negative page, which OnEndScroll then ignores.
				lastVisibePage = currentPage;
				
				lastScrollY = scrollPanel.transform.localPosition.y;
				
				
			}
			else
			{
				stoppedScrollElasped += Time.deltaTime;
				
				if(needFireOnEndScroll)
				{
					// The latch lets this run once per stop; the next movement rearms it.
					if(stoppedScrollElasped > 0.5f)
					{
						needFireOnEndScroll = false;
						OnEndScroll();
					}
				}
			}
		}
	}
	
	
	private bool isValidPage(int page)
	{
		// Page 0 is never valid here, so its photos come only from the end of coFillGrids.
		return page > 0 && page < grids.Count;	
	}
	
	void OnEndScroll()
	{
		// this is.. invisible between lastvisiblepage and lastphotoloadedpage
		if(isValidPage(lastVisibePage) &&  (lastVisibePage > 0) && (lastPhotoLoadedPage != lastVisibePage) )
		{
			((UIMCSGrid)grids[lastVisibePage]).loadPhoto();
			
			if((lastVisibePage - 1 > -1 ) && isValidPage(lastVisibePage-1) )
				((UIMCSGrid)grids[lastVisibePage-1]).loadPhoto();
			
			if( ( lastVisibePage+1 < grids.Count ) && isValidPage(lastVisibePage+1) )
				((UIMCSGrid)grids[lastVisibePage+1]).loadPhoto();
		}
		
		// Recorded whether or not loading ran, which stops repeat requests for the same page.
		lastPhotoLoadedPage = lastVisibePage;
	}
	
	
	public IEnumerator coFillGrids(UI_RankingCategoryTab.RANKING_CATEGORY cat)
	{
		// Checked once and shared by every addCell call in this build.
		bool refreshCache = BRANELORCacheUtil.needRefreshCache("cache_profile");
		
		BRANELORSysUtil.deleteChildren<UIMCSGrid>(transform);
		grids.Clear();
		transform.GetComponent<UIScrollView>().ResetPosition();
		ArrayList my_extra =  BRANELORPvpRankingBattlePanelController.instance.My_Extra;
		
		totalCellCount = BRANELORLeaderboard.instance.rankings.Count;
		if(my_extra.Count > 0) // added my rank, the cound will be added by 2
			totalCellCount += 2;
		
		state = STATE.settingup;
		
		// Kept invisible while building and shown again at alpha 1 at the end.
		GetComponent<UIPanel>().alpha = 0;
		
		// precalculate page height because cell height can't be determined before setup
		// sets default list (grids but calld page) height
		pageHeight = (float)CELL_MAX_NUM_IN_GRID*cellHeight;
		
		UIMCSGridRankingPvp lastGrid = null;
		
		loadingPanel.gameObject.SetActive(true);
		
		yield return null;
		
		bool isInviteAdded = false;
		bool isSqureAdded =  false;
		// Each outer pass creates one grid, and the inner loop consumes up to CELL_MAX_NUM_IN_GRID
		// rows by decrementing i.
		for (int i = totalCellCount ; i > 0 ; )
		{
			GameObject grid = NGUITools.AddChild(gameObject, BRANELORReusableGridPrefab);
			UIMCSGridRankingPvp _grid = grid.GetComponent<UIMCSGridRankingPvp>();
			
			
			lastGrid = _grid;
			
			grids.Add(_grid);
			
			// Anchors each new grid to the previous one so that pages follow in order.
			if(grids.Count > 1)
				_grid.setAnchor( (UIMCSGrid)(grids[grids.Count-2]), -0.5f);
			
			for(int j = 0; j < CELL_MAX_NUM_IN_GRID; j ++)
			{
				if(i <= 0)
					break;
				
				if(my_extra.Count > 0)
				{
					// Worked: 4 rankings with My_Extra give 6 cells. The values i = 6 down to 3
					// add rows 0 to 3, i = 2 adds the cut line, and i = 1 adds the player's row at
					// its parsed position.
					if(i == 2)
					{
						_grid.addCutLine();
					}
					else if(i == 1)
					{
						Hashtable me = my_extra[0] as Hashtable;
						// int.Parse throws on a missing or non-numeric position, ending the
						// coroutine before didSetup.
						int position =  int.Parse(me["position"] as string) ;
						BRANELORSocialUser mc = BRANELORLeaderboard.instance.getSocialUser(me, position);
						
						_grid.addCell(position, mc, refreshCache, cat);
						
					}
					else	
						_grid.addCell(totalCellCount-i, BRANELORLeaderboard.instance.getUser(totalCellCount-i), refreshCache, cat);
					
				}
				else
					_grid.addCell(totalCellCount-i, BRANELORLeaderboard.instance.getUser(totalCellCount-i), refreshCache, cat);
				
				i--;
				
				// Yielding after each row spreads the work across frames.
				yield return null;
				
			}
			
			
			
			yield return null;
			_grid.gameObject.GetComponent<UIGrid>().Reposition();
		}
		
		loadingPanel.gameObject.SetActive(false);
		
		if(lastGrid!= null)
		{
			
			int offset = 0;
			if(isSqureAdded)
				offset++;
			
			if(isInviteAdded)
				offset++;
			// A list shorter than the visible area gets null cells; for example, 2 rankings and 5
			// visible rows add 3.
			if(lastGrid &&  BRANELORLeaderboard.instance.rankings.Count + offset < kNumRowInVisibleArea)
			{
				for(int i = 0; i < kNumRowInVisibleArea - (BRANELORLeaderboard.instance.rankings.Count + offset); i++)
					lastGrid.addNullCell();
			}
			
			
			yield return null;
			lastGrid.gameObject.GetComponent<UIGrid>().Reposition();	
		}
		
		
		
		GetComponent<UIPanel>().alpha = 1;
		
		if(grids.Count > 0)
			((UIMCSGrid)(grids[0])).loadPhoto();
		
		// Update begins page management only from this point.
		state = STATE.didSetup;
	}
}
