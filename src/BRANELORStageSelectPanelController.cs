/*
 * Drives a stage-selection panel. Awake restores the area index from the player's recently played
 * level, and Start and the area tabs rebuild the stage grid for that area. A static selection
 * event from grid cells updates the manager's active level, the detail view and the start button,
 * and the subscription lasts only while the panel is enabled. Game start, equip requests to the
 * server, a one-time equip notice and a ranking popup are also reached from here.
 */
using UnityEngine;
using System.Collections;

public class BRANELORStageSelectPanelController : MonoBehaviour {
	/// <summary>
	/// When true, onGameStart calls doStartGame on the home manager instead of its onGameStart.
	/// </summary>
	public bool startSkipServerTicket = false;

	public UIMCS_StageSelectGrid grid;
	public OS_UIStageSelectDetailInfo detailInfo;

	/// <summary>
	/// This is a position in levelAreaInfos, not an area id; loadingStages indexes the list with
	/// it.
	/// </summary>
	int battleArea;
	int stageArea;

	public GameObject blockLockPanel;
	public UIButton btnStart;

	public GameObject pnlUnlockedOnly;
	public GameObject pnlLockedOnly;

	/// <summary>
	/// Subscribing here and removing the handler in OnDisable stops a disabled panel from reacting
	/// to cell clicks.
	/// </summary>
	public void OnEnable(){
		UIMCS_CellStageSelect.OnStageSelect += HandleOnStageSelect;
		onContentsUpdated();
	}

	/// <summary>
	/// A locked level can still be viewed in the detail panel, but it disables the start button and
	/// shows the locked-only panel in place of the unlocked-only one.
	/// </summary>
	void HandleOnStageSelect (OS_LevelInfo levelInfo){
		OS_LevelResourceManager.instance.activeLevelInfo = levelInfo;
		detailInfo.SetStageInfo( levelInfo );
		
		btnStart.isEnabled = levelInfo.unlocked;

		pnlUnlockedOnly.SetActive( levelInfo.unlocked );
		pnlLockedOnly.SetActive( !levelInfo.unlocked );
	}

	void onContentsUpdated(){
	}

	public void OnDisable(){
		UIMCS_CellStageSelect.OnStageSelect -= HandleOnStageSelect;
	}

	/// <summary>
	/// Finds where the recently played level's area sits in levelAreaInfos by comparing Area_id;
	/// for example, areas A, B, C with the last level in C give battleArea 2. If the level id
	/// resolves to nothing, both indices reset to 0. If the level exists but no area matches,
	/// battleArea keeps its previous value.
	/// </summary>
	void restoreLastSelections(){
		print("restoreLastSelections");
		int indx = 0;
		OS_LevelInfo li = OS_LevelResourceManager.instance.getLevelInfo(OS_PlayerData.instance.playerExtra.recently_played_level_id);

		if(li != null){
			foreach(OS_LevelAreaInfo ai in OS_LevelResourceManager.instance.levelAreaInfos){
				if(ai.Area_id.Equals(li.Area_id)){
					battleArea = indx;
					break;
				}
				indx++;
			}
		}else{
			battleArea = 0;
			stageArea = 0;
		}
	}




	/// <summary>
	/// Runs before Start, so battleArea is set before the first grid load.
	/// </summary>
	void Awake(){
		restoreLastSelections();
	}

	IEnumerator Start () {
		OS_RequestCommander.instance.reset();
		StartCoroutine( loadingStages() );
		yield return null;
	}

	/// <summary>
	/// The toggle callback fires both for the tab turning off and for the one turning on; only the
	/// newly active tab reloads, using its own battleAreaIndex.
	/// </summary>
	public void onTabSelected(){
		if(UIToggle.current.value){
			battleArea = UIToggle.current.GetComponent<UI_BattelAreaTab>().battleAreaIndex;
			StartCoroutine( loadingStages() );
		}
	}
	
	/// <summary>
	/// Adds one cell per level in the current area, then waits a frame so the new cells exist
	/// before UIGrid repositions them, the scroll view resets and a default cell is selected.
	/// battleArea must be a valid index, or the list access throws.
	/// </summary>
	IEnumerator loadingStages(){
		grid.reset();
		OS_LevelAreaInfo areaInfo = OS_LevelResourceManager.instance.levelAreaInfos[battleArea];
		for(int i = 0; i < areaInfo.levelInfos.Count; i++){
			grid.addCell(i, areaInfo.levelInfos[i]);
		}
		
		yield return null;
		
		grid.GetComponent<UIGrid>().Reposition();
		grid.transform.parent.GetComponent<UIScrollView>().ResetPosition();

		grid.defaultSelect();
		
		// The lock overlay covers the grid when the whole area is locked, whatever the state of
		// the individual levels.
		blockLockPanel.SetActive( !areaInfo.unlocked );


	}
	public void onGameStart(){
		OS_TeamManager.instance.setStartModeStory();
		if(startSkipServerTicket){
			KKHomeManager.instance.doStartGame();
		}else{
			KKHomeManager.instance.onGameStart();
		}
	}	
	
	
	
	/// <summary>
	/// Any item icon click only asks the child objects to refresh.
	/// </summary>
	void OnClickItemIcon( EquipTag.ITEM_TAG itemTag, int panelItemsIndex ){
		onNeedUpdateState();
	}
	
	/// <summary>
	/// The flag is stored as 1 once the equip notice has been shown; an absent key reads as 0.
	/// </summary>
	private bool isEquipSystemNoticed(){
		return SecuredPlayerPrefs.GetInt("DF_EQUIP_ITEM_NOTICED", 0) == 1;
	}
	private void setEquipSystemNoticed(){
		SecuredPlayerPrefs.SetInt("DF_EQUIP_ITEM_NOTICED", 1);
		SecuredPlayerPrefs.Save();
	}

	void doWarnNoticeOnce(){
		if(!isEquipSystemNoticed()){
			setEquipSystemNoticed();
			KakaoLBManager.instance.alert(TextManager.GetText("EQUIP_INFO_NOTICE_TITLE"), TextManager.GetText("EQUIP_INFO_NOTICE_BODY"));
		}
	}
	
	void onNeedUpdateState(){
		// Every component under this object that has onNeedUpdateContents is called; objects
		// without it are skipped without error.
		gameObject.BroadcastMessage("onNeedUpdateContents", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Sends one item's flag as a query such as "&amp;sonicrush_1km=1" or "=0", and changes local
	/// progress only when the request succeeds. Equipping either sonicrush item then waits on a
	/// nested request that unequips the other one.
	/// </summary>
	public IEnumerator coSelectItem( EquipTag.ITEM_TAG itemTag, bool selected, bool showLoading ){
		string qry = "&" + itemTag.ToString() + "=" + (selected? "1" : "0");

		MCSWWW www = new MCSWWW(BRANELORServerUtil.instance.getURL_item_select(qry));
		yield return StartCoroutine(BRANELORServerUtil.instance.coRequestWWW(www));
		if(www.wwwStatus == MCSWWW.WWW_STATUS.ok){
			
			if(selected){//if equip
				GameProgressManager.GetInstance().setItemEquip( itemTag );
				
				if(itemTag == EquipTag.ITEM_TAG.sonicrush_1km){
					yield return StartCoroutine(coSelectItem(EquipTag.ITEM_TAG.sonicrush_2km, false, false));
				}else if(itemTag == EquipTag.ITEM_TAG.sonicrush_2km){
					yield return StartCoroutine(coSelectItem(EquipTag.ITEM_TAG.sonicrush_1km, false, false));
				}
				
				// The notice appears only after the first successful equip, because the pref is
				// saved before the alert is raised.
				doWarnNoticeOnce();
			}else{//if unequip
				GameProgressManager.GetInstance().setItemUnequip( itemTag );
			}
		}
	}


	public void onClickRanking(){
		StartCoroutine(coOnClickRanking());
	}
	/// <summary>
	/// Waits until the ranking popup's show coroutine ends, then closes it.
	/// </summary>
	IEnumerator coOnClickRanking(){
		RankingPopupPanelController box = BRANELORSysUtil.createUI<RankingPopupPanelController>("panel ranking popup");
		yield return StartCoroutine(box.show());
		box.close();
	}
}
