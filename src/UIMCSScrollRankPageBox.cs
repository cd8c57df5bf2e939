/*
 * Shows a long ranking list as a vertical stack of page grids and keeps only the pages near the
 * scroll position active. coFillGrids builds the pages over many frames behind a loading panel and
 * then sets state to didSetup; until that point Update does nothing. Update turns the panel's
 * local y into a page index and switches neighbouring pages on or off. After the scroll has stood
 * still for half a second, it calls OnEndScroll, which loads photos around that page.
 */
using UnityEngine;
using System.Collections;

public class UIMCSScrollRankPageBox : MonoBehaviour {
	    public int CELL_MAX_NUM_IN_GRID;

	    public float pageHeight;
		
		public ArrayList grids;
		
		public GameObject BRANELORReusableGridPrefab;
		public float zeroYOffset = 0f;
		public float cellHeight;
		public int kNumRowInVisibleArea;
		/// <summary>
		/// Number of rows to build: the leaderboard ranking count, plus two when the player's extra
		/// entry exists, one for the cut line and one for the player's own row.
		/// </summary>
		int totalCellCount;
		int lastVisibePage = -1;
		float lastScrollY = -1;
		public enum STATE {init, settingup, didSetup};
		public STATE state;
		float stoppedScrollElasped = 0f;
		bool needFireOnEndScroll = true;
	  
		public UIPanel loadingPanel;
	
	    public UIPanel scrollPanel;
		
		void Awake(){
			this.grids = new ArrayList();
		}
		// Use this for initialization
		void Start () {
			scrollPanel = this.GetComponent<UIPanel>();
			state = STATE.init;
		}
		
	
		/// <summary>
		/// Acts only while a build is pending or running: it stops coFillGrids, destroys every
		/// child page and returns to init. Once didSetup is reached, it leaves the pages alone.
		/// </summary>
		public void cancel(){
			if ( state == STATE.init || state == STATE.settingup ) {
				StopCoroutine("coFillGrids");
				foreach ( Transform kid in transform){
					Destroy(kid.gameObject);
				}
				state = STATE.init;
			}
		}
		
		int lastPhotoLoadedPage = -1;
		void Update () {
		
			if ( state != STATE.didSetup) return;
			
			if ( lastScrollY != scrollPanel.transform.localPosition.y ){
				stoppedScrollElasped = 0f;
				needFireOnEndScroll = true;
			 	// Example: zeroYOffset 0, cellHeight 100, kNumRowInVisibleArea 5 and 10 cells per
			 	// grid give a pageHeight of 1000. A y of 1600 gives (1600 + 500) / 1000 = 2.1,
			 	// which truncates to page 2, so pages 1 and 3 are activated and pages 0 and 4
			 	// onward are deactivated.
			 	int currentPage = (int)((scrollPanel.transform.localPosition.y - zeroYOffset + (kNumRowInVisibleArea * cellHeight) )/pageHeight);
				 
				if ( currentPage >= 0 &&  lastVisibePage != currentPage ){
					 
					 if ( ( (currentPage -1) > -1) && ((currentPage -1) < grids.Count) ){
						 print ("currentPage:" + currentPage  + " grid count("+grids.Count+")");
						((UIMCSGridRanking)grids[currentPage-1]).gameObject.SetActive(true);
					}
					 
					// 2페이지 앞까지만 활성화
					if ( ((currentPage + 1) < grids.Count) && ((currentPage + 1) > 0) ) {
						((UIMCSGridRanking)grids[currentPage+1]).gameObject.SetActive(true);
					} 
					
					// 2페이지 넘게 지나온 곳은 비활성화
					for (int i = currentPage-2; i > -1; i--){
						((UIMCSGridRanking)grids[i]).gameObject.SetActive(false);
					}
					// 2페이지 넘게 지나온 곳은 비활성화
					for (int i = currentPage+2; i < grids.Count; i++){
						((UIMCSGridRanking)grids[i]).gameObject.SetActive(false);
					}
				}
				lastVisibePage = currentPage;
				lastScrollY = scrollPanel.transform.localPosition.y;
			} else {
				// stopped
				stoppedScrollElasped += Time.deltaTime;
				// needFireOnEndScroll makes OnEndScroll run once per stop; only the next movement
				// re-arms it.
				if ( needFireOnEndScroll  && stoppedScrollElasped > 0.5f ){
					needFireOnEndScroll = false;
					// fire
					OnEndScroll();
				}
			}
		}
		
		
		bool isValidPage( int page ){
			return (  page > 0 && page < grids.Count ) ;
		}

		void OnEndScroll(){
			// isValidPage rejects page 0, so page 0 is loaded only by coFillGrids. The
			// lastPhotoLoadedPage test skips a stop on the same page as the previous stop, so
			// photos are requested once per page change.
			if ( isValidPage( lastVisibePage ) && lastVisibePage > 0 && lastPhotoLoadedPage != lastVisibePage){
				((UIMCSGrid)grids[lastVisibePage]).loadPhoto();
				if ( (lastVisibePage - 1) > -1 && isValidPage(lastVisibePage -1) ){
					((UIMCSGrid)grids[lastVisibePage-1]).loadPhoto();
				}
				if ( (lastVisibePage + 1) < grids.Count && isValidPage(lastVisibePage + 1) ){
					((UIMCSGrid)grids[lastVisibePage+1]).loadPhoto();	
				}
			}
			lastPhotoLoadedPage = lastVisibePage;
		}
	
		public IEnumerator coFillGrids( UI_RankingCategoryTab.RANKING_CATEGORY cat ){
			bool refreshCache = BRANELORCacheUtil.needRefreshCache( "cache_profile" );
			BRANELORSysUtil.deleteChildren<UIMCSGridRanking>( transform );
		
			grids.Clear();
			transform.GetComponent<UIScrollView>().ResetPosition();
			ArrayList my_extra = RankingPopupPanelController.instance.My_Extra;
			
			totalCellCount = BRANELORLeaderboard.instance.rankings.Count;
			
			if ( my_extra.Count > 0 ){
				totalCellCount += 2;
			}
			
			state = STATE.settingup;
			GetComponent<UIPanel>().alpha = 0;
			
			pageHeight = CELL_MAX_NUM_IN_GRID * cellHeight;
			
			UIMCSGridRanking lastGrid = null;
			
			// 페이지 갯수만큼 페이지 블럭을 만든다.
			
			loadingPanel.gameObject.SetActive(true);
			
			yield return null;
			
			// 초대 타일, 광고 타일 처리 여부
			bool isInviteAdded = false;
			bool isSqureAdded = false;
			
			 
			// i counts the remaining rows down from totalCellCount, and totalCellCount - i is the
			// row index. Example: 23 rankings plus an extra entry give 25 rows, which with 10
			// cells per grid makes grids of 10, 10 and 5. Rows 0 to 22 are rankings, i == 2 is the
			// cut line and i == 1 is the player's own row.
			for (int i=totalCellCount; i> 0; ) {
				
				GameObject grid = NGUITools.AddChild(gameObject, BRANELORReusableGridPrefab);
				UIMCSGridRanking gridRanking = grid.GetComponent<UIMCSGridRanking>();
				
				lastGrid = gridRanking;
				
				grids.Add( gridRanking );
				
				if ( grids.Count > 1) {
					// Each new grid anchors to the one before it, so the pages stack without
					// explicit positions.
					gridRanking.setAnchor(((UIMCSGridRanking)grids[grids.Count-2]), -0.5f);
				}
				
				for (int j=0; j < CELL_MAX_NUM_IN_GRID; j++){
					// 가장 마지막에는 N 개가 딱 들어가지 않는 경우가 있음으로... 체크해라
					if ( i <= 0 ) break;
					
					if ( my_extra.Count == 0 ){
						gridRanking.addCell(totalCellCount - i, BRANELORLeaderboard.instance.getUser(totalCellCount - i), refreshCache, cat);
						--i;
					} else {
						// 오늘/이번주의 승자가 있으니, customize
						if ( i == 2 ){
							gridRanking.addCutLine();
						} else if ( i == 1) {
							// 클리프행가 공유 타일
							Hashtable my = my_extra[0] as Hashtable;
							int position = int.Parse(my["position"] as string);
							BRANELORSocialUser socialUser2 = BRANELORLeaderboard.instance.getSocialUser(my, position);
							
							gridRanking.addCell(position, socialUser2, refreshCache, cat);
						} else {
							// 2부터 -1 까지는 기본 케이스처럼 구성
							gridRanking.addCell(totalCellCount - i, BRANELORLeaderboard.instance.getUser(totalCellCount - i), refreshCache, cat);
						}
						i--;
					}
					
					// Yielding one frame per cell spreads the build cost, and cancel can stop the
					// build between cells.
					yield return null;
					
				}
				yield return null;
				gridRanking.gameObject.GetComponent<UIGrid>().Reposition();
			}
			
			loadingPanel.gameObject.SetActive(false);
			
			if ( lastGrid != null ){
				// last grid에 NULL CELL을 채워넣는다.
				// +2 인 이유: 친구초대, 셋업 타일도 있음으로...
				int offset = 0;
				if ( isSqureAdded == true ){
					offset++;
				}
				if ( isInviteAdded == true ){
					offset++; 
				} 
				
				// Pads the last grid with empty cells so a short list still fills the visible
				// area; with 3 rankings and 5 visible rows, 2 null cells are added.
				if ( lastGrid && (BRANELORLeaderboard.instance.rankings.Count + offset) < kNumRowInVisibleArea ){
					for (int i =0; i < (kNumRowInVisibleArea - (BRANELORLeaderboard.instance.rankings.Count + offset)); i ++){
						lastGrid.addNullCell();
					}
				}
				
				yield return null;
				lastGrid.gameObject.GetComponent<UIGrid>().Reposition();
			}
			
			GetComponent<UIPanel>().alpha = 1;
			
			if ( grids.Count > 0){
				((UIMCSGrid)grids[0]).loadPhoto();
			}
			
			state = STATE.didSetup;
		}
}
