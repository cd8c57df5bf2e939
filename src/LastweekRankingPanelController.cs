/*
 * Shows last week's ranking as a scrollable grid of cells. Start copies the shared leaderboard
 * rows and sorts the copy with ScoreComparer on last_round_score. It then loads the grid only if
 * inviteListLoaded is not already set. The load clears the grid, optionally adds a square cell,
 * and adds the top three rows, plus the local player's own row when it lies below third. Each user
 * comes from BRANELORLeaderboard by uid. The message text depends on whether the player placed in
 * the top three, and show waits until a button sets btnPressed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LastweekRankingPanelController : UIMCSMessageBox
{
	public UIGrid grid;
	public GameObject cellPrefab;
	public UIDraggablePanel scrollPanel;
	
	public bool inviteListLoaded;
	
	ArrayList leaderboards;

	public UILabel lblText;
	public bool enableSquareCell = false;

	public void OnEnable(){
		KakaoManager.OnLogout += onLogout;
	}
	
	public void OnDisable(){
		base.OnDisable();
		KakaoManager.OnLogout -= onLogout;
	}
	
	// Use this for initialization
	void Start () {
		base.Start();

		// Clone gives a separate list, so sorting here leaves the order in KakaoLBManager
		// unchanged.
		leaderboards = KakaoLBManager.instance.leaderboards.Clone() as ArrayList;
		leaderboards.Sort(new ScoreComparer("last_round_score"));

		if(!inviteListLoaded){
			StartCoroutine(coLoadLastWeekRanking());
		}
	}
	
	IEnumerator coLoadLastWeekRanking(){
		clear();
		if(enableSquareCell){
			KKHomeTools.addSquareCell(this.grid, this.cellPrefab);
		}

		bool refreshCache = BRANELORCacheUtil.needRefreshCache("cache_profile");
		
		bool foundMe = false;
		bool wonMedal = false;
		for(int ri=0;ri<leaderboards.Count;ri++){
			if( leaderboards.Count <= ri ){
				break;
			}
			Hashtable lb = leaderboards[ri] as Hashtable;
			string uid = lb["uid"] as string;
			if( KakaoLBManager.instance.isMine(uid) ){	//my record
				foundMe = true;

				// ri is 0-based, so ri < 3 means places 1 to 3 earn a medal.
				if( ri < 3 ){
					wonMedal = true;
				}
			}

			// Example: with the player at index 5, indices 3 and 4 are skipped, index 5 is added,
			// and index 6 ends the loop. If the player is in the top three, index 3 ends it.
			if( ri > 2 && !foundMe ){
				continue;
			}

			// Stops at the first row beyond the third that comes after the local player's row.
			if( ri > 2 && foundMe && !KakaoLBManager.instance.isMine(uid) ){
				break;
			}
			
			// Throws if the uid is not already a key in BRANELORLeaderboard's users.
			addCell( ri+1, BRANELORLeaderboard.instance.getUser( uid ), refreshCache );
		}
		inviteListLoaded = true;
		
		yield return null;
		// Repositions the grid one frame after the cells are added.
		refresh();
		loadInit();



		if( wonMedal ){
			lblText.text = TextManager.GetText("LASTWEEK_RANKING_MESSAGE_WON");
		}else{
			lblText.text = TextManager.GetText("LASTWEEK_RANKING_MESSAGE_NOMEDAL");
		}

	}
	
	public IEnumerator show(){
		btnPressed = false;
		doShowEffect();
		while( ! btnPressed ){
			yield return null;
		}
		
	}
	public void addCell(int cellIndex, BRANELORSocialUser ku, bool refreshCache){
		GameObject go = NGUITools.AddChild(this.grid.gameObject, this.cellPrefab);
		Cell_BattleRanking lc = go.GetComponent<Cell_BattleRanking>(); 
		// Resets each cell's local transform so its place comes from grid.Reposition alone.
		lc.gameObject.transform.localPosition = Vector3.zero;
		lc.gameObject.transform.localRotation = Quaternion.identity;
		lc.gameObject.transform.localScale = new Vector3(1,1,1);
		
		lc.load(cellIndex, ku, refreshCache, true);
	}
	
	private void addSquareCell(){
		GameObject go = NGUITools.AddChild(this.grid.gameObject, this.cellPrefab);
		Cell_BattleRanking lc = go.GetComponent<Cell_BattleRanking>(); 
		lc.special_cell_mode  = Cell_BattleRanking.SPECIAL_CELL_MODE.square;
	}

	public void loadInit(){
	}
	
	public void refresh(){
		grid.Reposition();
	}
	
	public void clear(){
		
		foreach(Transform child in this.grid.gameObject.transform){
			ObjectPoolController.Destroy(child.gameObject);
		}
	}
	
	/// <summary>
	/// On logout the cells are removed and the grid is laid out again.
	/// </summary>
	public void onLogout(){
		clear();
		grid.Reposition();
	}






}
