/*
 * Runs the VS battle setup panel, which has a stock list of owned commanders and ally units and a
 * team grid showing the current team padded with empty slots. While the panel is enabled, player
 * data updates and team changes restart loadTeam. Starting a game saves the team if needed,
 * fetches an opponent when none is ready, then sets VS mode and a random stage. Item toggles go to
 * the server, and local equipment state changes only on success.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MCSVSBattlePanelController : MonoBehaviour {
	public UIMCS_VSTeamTable gridTeam;
	public UIMCS_VSTeamSockTable gridStock;
	public OS_VSOpponentPanel opponentPanel;
	
	public bool startSkipServerTicket = false;
	bool revenge;

	public void OnEnable () {
		OS_PlayerData.OnPlayerDataUpdated += HandleOnPlayerDataUpdated;
		OS_TeamManager.OnTeamChanged += HandleOnTeamChanged;
	}

	public void setRevengeUid(string uid) {
		OS_TeamManager.instance.isRevenge = true;
		
		this.opponentPanel.retrieve_targeted_opponent(uid);
	}
	
	public void OnDisable () {
		OS_PlayerData.OnPlayerDataUpdated -= HandleOnPlayerDataUpdated;
		OS_TeamManager.OnTeamChanged -= HandleOnTeamChanged;
	}
	
	void restoreLastSelections() {
		
		print("restoreLastSelections");
	}
	
	void HandleOnPlayerDataUpdated ()
	{
		// The string form is used because StopCoroutine(string) stops only coroutines started by
		// name. This cancels a half-built team before it is rebuilt.
		StopCoroutine("loadTeam");
		StartCoroutine("loadTeam");
	}
	
	// Use this for initialization
	void Start () {	
		restoreLastSelections();
		StartCoroutine(loadStock());
		StopCoroutine("loadTeam");
		StartCoroutine("loadTeam");
	}
	
	void HandleOnTeamChanged ()
	{
		StopCoroutine("loadTeam");
		StartCoroutine("loadTeam");
	}
	
	void checkSaveMyteam() {
		OS_TeamManager.instance.syncMyTeamToServerIfNeeded();
	}

	public void onClickClose() {
		checkSaveMyteam();
		
		GetComponent<UIMCSMessageBox>().cancelDialog();
	}
	
	IEnumerator loadStock() {
		print(">>>>>>>>>>>>>>  loadStock:");
		gridStock.reset();
		KKHomeTools.setLoading(true);
		yield return null;
		
		// 1) commander
		foreach(OS_PD_CommanderInfo commander in OS_PlayerData.instance.inventoryCommanders) {
			gridStock.addCell(commander);
		}
	
		// 2) unit
		foreach(string unit_id in OS_UnitAbilityManager.instance.ally_units) {
			gridStock.addCell(unit_id);
		}
		
		gridStock.GetComponent<UITable>().Reposition();
		yield return null;
		
		KKHomeTools.setLoading(false);
	}
	
	IEnumerator loadTeam() {
		print(">>>>>>>>>>>>>>  loadTeam:");
		gridTeam.reset();
		yield return null;
		
		KKHomeTools.setLoading(true);
		// filledCnt counts the filled cells so that empty cells can pad the grid up to the slot
		// limit.
		int filledCnt = 0;
		
	
		// 1) commander
		foreach(OS_TeamMemberCommander commander in OS_TeamManager.instance.my_team.commanders) {
			gridTeam.addCell(commander);
			filledCnt++;
			gridTeam.GetComponent<UITable>().Reposition();
			// Yielding after each cell spreads the build over frames, one cell per frame.
			yield return null;
		}
	
		// 2) unit
		foreach(OS_TeamMemberUnit unit in OS_TeamManager.instance.my_team.units) {
			for(int i=0; i<unit.count; i++) {
				gridTeam.addCell(unit);
				filledCnt++;
				gridTeam.GetComponent<UITable>().Reposition();
				yield return null;
			}		
		}
		
		// 3) empty
		for(int i=0;i < OS_TeamSlotManager.instance.maxCount - filledCnt; i++) {
			gridTeam.addCellEmpty();
		}
		
		gridTeam.GetComponent<UITable>().Reposition();
		
		
		KKHomeTools.setLoading(false);			
	}
	
	public void onGameStart() {
		checkSaveMyteam();
		StartCoroutine(coOnGameStart());
	}

	IEnumerator coOnGameStart() {		
		// Missing opponent info is fetched first, so the mode and stage are set only after that
		// fetch finishes.
		if (!opponentPanel.isOpponentReady) {
			yield return StartCoroutine(opponentPanel.coOnClickRetrieveVSInfo(false));
		}
		
		OS_TeamManager.instance.setStartModeVS();
		
		OS_LevelResourceManager.instance.pickRandomVSStage();
		// startSkipServerTicket calls doStartGame directly instead of the home manager's
		// onGameStart.
		if (startSkipServerTicket) {
			KKHomeManager.instance.doStartGame();
		} else {
			KKHomeManager.instance.onGameStart();
		}
	}
	
	void OnClickItemIcon(EquipTag.ITEM_TAG itemTag, int panelItemsIndex) {
		onNeedUpdateState();
	}
	
	bool isEquipSystemNoticed() {
		return SecuredPlayerPrefs.GetInt("DF_EQUIP_ITEM_NOTICED", 0)==1;
	}
	
	void setEquipSystemNoticed() {
		SecuredPlayerPrefs.SetInt("DF_EQUIP_ITEM_NOTICED", 1);
		SecuredPlayerPrefs.Save();
	}
	
	void doWarnNoticeOnce() {
		if (!isEquipSystemNoticed()) {
			setEquipSystemNoticed();
			KakaoLBManager.instance.alert(TextManager.GetText("EQUIP_INFO_NOTICE_TITLE"), TextManager.GetText("EQUIP_INFO_NOTICE_BODY"));
		}
	}
	
	void onNeedUpdateState() {
		// Sends the message to this object and all of its children, and receivers are optional.
		gameObject.BroadcastMessage("onNeedUpdateContents", SendMessageOptions.DontRequireReceiver);
	}

	public IEnumerator coSelectItem(EquipTag.ITEM_TAG itemTag, bool selected, bool showLoading) {
		// The enum name becomes the query parameter, giving for example "&tipsy_amplifier=1".
		string qry = "&"+itemTag.ToString()+"="+(selected?"1":"0");
		MCSWWW www = new MCSWWW(BRANELORServerUtil.instance.getURL_item_select(qry));
	
		if (showLoading) {
			KKHomeTools.setLoading(true);
		}
		yield return StartCoroutine(BRANELORServerUtil.instance.coRequestWWW(www));
		
		if (www.wwwStatus == MCSWWW.WWW_STATUS.ok) {
			// equip/unequip
			if (selected) {				
				GameProgressManager.GetInstance().setItemEquip(itemTag);
				
				// Equipping tipsy_amplifier also unequips sonicrush_2km, and equipping
				// sonicrush_2km unequips sonicrush_1km. Each of these runs as a nested request
				// without the loading overlay, and unequip calls don't chain any further.
				if (itemTag == EquipTag.ITEM_TAG.tipsy_amplifier) {		// 티프시 증폭기
					yield return StartCoroutine(coSelectItem(EquipTag.ITEM_TAG.sonicrush_2km, false, false));
				} else if (itemTag == EquipTag.ITEM_TAG.sonicrush_2km) {
					yield return StartCoroutine(coSelectItem(EquipTag.ITEM_TAG.sonicrush_1km, false, false));
				}
								
				// The equip notice appears only the first time any item is equipped, tracked by a
				// SecuredPlayerPrefs flag.
				doWarnNoticeOnce();
				
			} else {
				GameProgressManager.GetInstance().setItemUnequip(itemTag);
			}
		}
		if (showLoading) {
			KKHomeTools.setLoading(false);
		}		
	}	
	
	
	public void onClickRanking() {
		StartCoroutine(coOnClickRanking());
	}
	
	IEnumerator coOnClickRanking() {
		RankingPopupPanelController box = BRANELORSysUtil.createUI<RankingPopupPanelController>("panel ranking popup");
		
		yield return StartCoroutine(box.show());

		box.close();
	}
	
	public void onClickSpawnFriend() {
	}
	
	public void onClickAddTeamSlot() {
	}
	
	void onClickPvpRanking() {
		StartCoroutine(KakaoLBManager.instance.onClickPvpRanking());
	}
}
