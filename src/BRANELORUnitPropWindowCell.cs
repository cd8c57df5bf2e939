/*
 * Shows one unit's card in a list and reports when it is picked. load looks up the unit record
 * `db` by id and the player's per-unit state, then doDrawCell fills the name, thumbnail, lock
 * panels, stat labels, in-progress indicators, rank icon and category captions. While enabled, the
 * cell re-fetches player state and redraws whenever player data changes, a unit upgrade finishes
 * or a commander upgrade finishes. Those handlers read db.unit_id, so load must run before any of
 * these events arrive. OnCellSelected clears the selection on every sibling cell, toggles this one
 * on and raises the static OnUnitCellSelected event with the unit id.
 */
using UnityEngine;
using System;

public class BRANELORUnitPropWindowCell : MonoBehaviour
{
	/// <summary>
	/// Player state for this unit, taken from OS_PlayerData by unit id. It may be null, and
	/// doDrawCell then shows zeros and hides the rank.
	/// </summary>
	public OS_PD_UnitLevel pd_unit;
	public OS_UA_Unit db;

	public UIMCS_TogglablePanel uiSelected;

	public UISprite imgPropThumb;

	public UILabel propName, lblunitCnt;
	
	public UILabel lblAttackPower;
	public UILabel lblMovingSpeed;	
	public UILabel lblDefense;
	public UILabel lblAttackRange;
	public UILabel lblFireSpeed;
	
	public GameObject upgradingIndicator_unitCount;
	public GameObject upgradingIndicator_attackpower;
	public GameObject upgradingIndicator_movingspeed;
	public GameObject upgradingIndicator_defense;
	public GameObject upgradingIndicator_attack_range;
	public GameObject upgradingIndicator_firespeed;

	public GameObject uiLocked;
	public GameObject uiUnlocked;
	
	public UILabel lblCatUnitCnt;
	public UILabel lblCatAttackPower;
	public UILabel lblCatMovingSpeed;	
	public UILabel lblCatDefense;
	public UILabel lblCatAttackRange;
	public UILabel lblCatFireSpeed;

	public UISprite spriteRank;

	/// <summary>
	/// Static, so a subscriber hears from every cell at once and receives the unit_id of whichever
	/// cell was picked last.
	/// </summary>
	public static event Action<string> OnUnitCellSelected; // unit_id


	void Start()
	{
    }

	void OnEnable()
	{
		// Subscribing here and unsubscribing in OnDisable keeps disabled or destroyed cells from
		// being called by these static events.
		OS_PlayerData.OnPlayerDataUpdated += HandleOnPlayerDataUpdated;
		OS_UnitLevelCounter.OnUnitUpgradeFinished += HandleOnUnitUpgradeFinished;
		OS_PD_CommanderInfo.OnCommanderSLUpgradeFinished += HandleOnCommanderSLUpgradeFinished;
	}

	void OnDisable()
	{
		OS_PlayerData.OnPlayerDataUpdated -= HandleOnPlayerDataUpdated;
		OS_UnitLevelCounter.OnUnitUpgradeFinished -= HandleOnUnitUpgradeFinished;
		OS_PD_CommanderInfo.OnCommanderSLUpgradeFinished -= HandleOnCommanderSLUpgradeFinished;
	}
	
	
	void HandleOnPlayerDataUpdated ()
	{
		fetchPlayerData();
		doDrawCell();
	}
	
	void HandleOnCommanderSLUpgradeFinished (string commander_id, float new_level)
	{
		fetchPlayerData();
		doDrawCell();
	}
	
	void HandleOnUnitUpgradeFinished (string unit_id)
	{
		fetchPlayerData();
		doDrawCell();
	}
	
	void fetchPlayerData()
	{
		// Only pd_unit is refreshed; `db` keeps whatever load set.
		pd_unit = OS_PlayerData.instance.getUnit(db.unit_id);
	}

	public void load(string unit_id)
	{
		// `db` must be set first, because fetchPlayerData reads db.unit_id.
		this.db = OS_UnitAbilityManager.instance.getUnit(unit_id);
		fetchPlayerData();
		
		doDrawCell();
	}
	
	public void doDefault()
	{
		
	}

	void doDrawCell()
	{
		// The lock check receives pd_unit, which can still be null at this point.
		if (OS_UnitAbilityManager.instance.isLocked(db.unit_id, pd_unit)) {
			uiUnlocked.SetActive(false);
			uiLocked.SetActive(true);
		}
		else {
			uiUnlocked.SetActive(true);
			uiLocked.SetActive(false);
		}
		
		

		// With no player state, the card shows the record's name and a zero for every number, and
		// every upgrade indicator is hidden.
		if (pd_unit == null) {
			propName.text = db.unit_name;
			lblunitCnt.text = "0";
			// The sprite name is built from the id, so a unit_id of "tank" gives "u_tank_shop".
			imgPropThumb.spriteName = string.Format("u_{0}_shop", db.unit_id);
			lblAttackPower.text = string.Format("{0}", 0);
			lblMovingSpeed.text = string.Format("{0}", 0);
			lblDefense.text = string.Format("{0}", 0);
			lblAttackRange.text = string.Format("{0}", 0);
			lblFireSpeed.text = string.Format("{0}", 0);
			
			
			upgradingIndicator_unitCount.SetActive(false);
			upgradingIndicator_attackpower.SetActive(false);
			upgradingIndicator_movingspeed.SetActive(false);
			upgradingIndicator_defense.SetActive(false);
			upgradingIndicator_attack_range.SetActive(false);
			upgradingIndicator_firespeed.SetActive(false);
			
			
			spriteRank.gameObject.SetActive(false);
		}
		else {
			propName.text = pd_unit.db.unit_name;
			lblunitCnt.text = pd_unit.UnitCountEffective.ToString();
			imgPropThumb.spriteName = string.Format("u_{0}_shop", db.unit_id);
			lblAttackPower.text = pd_unit.getUnitLevelReadable(pd_unit.aAttackPowerEffective);
			lblMovingSpeed.text = pd_unit.getUnitLevelReadable(pd_unit.aMovingSpeedEffective);
			lblDefense.text = pd_unit.getUnitLevelReadable(pd_unit.aDefenseEffective);
			lblAttackRange.text = pd_unit.getUnitLevelReadable(pd_unit.aAttackRangeEffective);
			lblFireSpeed.text = pd_unit.getUnitLevelReadable(pd_unit.aFireSpeedEffective);
			
			// Each indicator follows only its own upgrade counter, so several can show at once.
			upgradingIndicator_unitCount.SetActive(pd_unit.counter_unit_count.isUpgradeInProgress());
			upgradingIndicator_attackpower.SetActive(pd_unit.counter_attack_power.isUpgradeInProgress());
			upgradingIndicator_movingspeed.SetActive(pd_unit.counter_moving_speed.isUpgradeInProgress());
			upgradingIndicator_defense.SetActive(pd_unit.counter_defense.isUpgradeInProgress());
			upgradingIndicator_attack_range.SetActive(pd_unit.counter_attack_range.isUpgradeInProgress());
			upgradingIndicator_firespeed.SetActive(pd_unit.counter_fire_speed.isUpgradeInProgress());
			
			spriteRank.gameObject.SetActive(true);
			
			// The overall level is cast to int, which drops any fraction before the rank icon is
			// looked up.
			OS_UnitRankManager.instance.setRankIcon(spriteRank, OS_UnitRankManager.instance.getRankIcon(pd_unit.unit_id, (int)OS_GameUtil.getOverallLevel(pd_unit.unit_level)));
		}
		
		// Captions are set in both branches, from the enum member names turned into strings.
		lblCatUnitCnt.text = OS_GameUtil.getUpgradeCategoryName(db.unit_id, OS_PR_Unit.OS_PR_UNIT_CATEGORY.add_stock.ToString());
		lblCatAttackPower.text = OS_GameUtil.getUpgradeCategoryName(db.unit_id, OS_PR_Unit.OS_PR_UNIT_CATEGORY.upgrade_attack_power.ToString());
		lblCatMovingSpeed.text = OS_GameUtil.getUpgradeCategoryName(db.unit_id, OS_PR_Unit.OS_PR_UNIT_CATEGORY.upgrade_moving_speed.ToString());
		lblCatDefense.text = OS_GameUtil.getUpgradeCategoryName(db.unit_id, OS_PR_Unit.OS_PR_UNIT_CATEGORY.upgrade_defense.ToString());
		lblCatAttackRange.text = OS_GameUtil.getUpgradeCategoryName(db.unit_id, OS_PR_Unit.OS_PR_UNIT_CATEGORY.upgrade_attack_range.ToString());
		lblCatFireSpeed.text = OS_GameUtil.getUpgradeCategoryName(db.unit_id, OS_PR_Unit.OS_PR_UNIT_CATEGORY.upgrade_fire_speed.ToString());
	}

	public void OnCellSelected() {
		// This searches from the parent, so the list also includes this cell and any cell nested
		// deeper. By Unity's default, inactive cells are left out.
		foreach (BRANELORUnitPropWindowCell pcell in transform.parent.GetComponentsInChildren<BRANELORUnitPropWindowCell>()) {
			pcell.doDeselectCell();
		}
		
		uiSelected.SetToggle(true);

		// Checking for null avoids an exception when nobody has subscribed.
		if (OnUnitCellSelected != null) {
			OnUnitCellSelected(this.db.unit_id);
		}
	}

	public void doDeselectCell() {
		uiSelected.SetToggle(false);
	}




}
