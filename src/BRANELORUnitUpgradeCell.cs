/*
 * Drives one row of the unit upgrade panel for the stat chosen by `category`. doUpdatePanel finds
 * the enclosing OS_UI_UnitSelectedInfoPanel and writes the next target level. It then picks either
 * the max-only panel or the buy or complete button with the price for the next level, and gives
 * the slider the current, next and maximum values. Afterward it switches the collider off and on
 * over the following frames. invalidate and a finished commander upgrade both redraw the row. The
 * two click handlers recompute the next-level price the same way and pass it to the info panel.
 */
using UnityEngine;
using System.Collections;

public class BRANELORUnitUpgradeCell : MonoBehaviour, IUpgradeContentsPanel
{
	/// <summary>
	/// Every switch here branches on this value. A value outside the six handled members leaves the
	/// labels unchanged and sends a null price on click.
	/// </summary>
	public OS_PR_Unit.OS_PR_UNIT_CATEGORY category;

	public UIMCS_TimedUpgradePriceBtn btnBuy;
	public UIMCS_CompletePriceBtn btnComplete;
	
	public UILabel lblTargetLevel;

	public OS_UI_UpgradeSlider slider;
	
	public GameObject pnlMaxOnly;
	public GameObject pnlNonMaxOnly;

	/// <summary>
	/// Public, but Start and doUpdatePanel overwrite it with the nearest
	/// OS_UI_UnitSelectedInfoPanel found up the hierarchy.
	/// </summary>
	public OS_UI_UnitSelectedInfoPanel detail;
	
	
	void OnEnable()
	{
		OS_PD_CommanderInfo.OnCommanderSLUpgradeFinished += HandleOnCommanderSLUpgradeFinished;
	}
	
	
	void OnDisable()
	{
		OS_PD_CommanderInfo.OnCommanderSLUpgradeFinished -= HandleOnCommanderSLUpgradeFinished;
	}


	void HandleOnCommanderSLUpgradeFinished (string commander_id, float new_level)
	{
		print("HandleOnCommanderSLUpgradeFinished");
		doUpdatePanel();
	}
	
	public void invalidate() {
		
		// The entry point the containing panel uses to force a redraw.
		doUpdatePanel();
	}

	// Use this for initialization
	void Start ()
	{	
		// Caches the info panel so the click handlers have it even if no redraw has run yet.
		detail = NGUITools.FindInParents<OS_UI_UnitSelectedInfoPanel>(gameObject);
	}


	void doUpdatePanel() {
		// The lookup is repeated so a redraw works even when invalidate is called before Start.
		detail = NGUITools.FindInParents<OS_UI_UnitSelectedInfoPanel>(gameObject);
		switch(category) {
		case OS_PR_Unit.OS_PR_UNIT_CATEGORY.add_stock:
			// Stock shows the next count, capped at the product's stockCountMax. With 4 of 5 the
			// label reads "5", and at 5 of 5 it still reads "5".
			lblTargetLevel.text = string.Format("{0}", Mathf.Min(detail.pd_unit.UnitCountEffective + 1, OS_Products.instance.getUnit(detail.pd_unit.unit_id).stockCountMax));
			break;
		case OS_PR_Unit.OS_PR_UNIT_CATEGORY.upgrade_attack_power:
			// Stat levels are prefixed with "+" and capped at levelMax. A level of 9 with levelMax
			// 10 reads "+10".
			lblTargetLevel.text = string.Format("+{0}", Mathf.Min(detail.pd_unit.aAttackPowerEffective + 1, detail.db.levelMax));
			break;
		case OS_PR_Unit.OS_PR_UNIT_CATEGORY.upgrade_moving_speed:
			lblTargetLevel.text = string.Format("+{0}", Mathf.Min(detail.pd_unit.aMovingSpeedEffective + 1, detail.db.levelMax));
			break;
		case OS_PR_Unit.OS_PR_UNIT_CATEGORY.upgrade_defense:
			lblTargetLevel.text = string.Format("+{0}", Mathf.Min(detail.pd_unit.aDefenseEffective + 1, detail.db.levelMax));
			break;
		case OS_PR_Unit.OS_PR_UNIT_CATEGORY.upgrade_attack_range:
			lblTargetLevel.text = string.Format("+{0}", Mathf.Min(detail.pd_unit.aAttackRangeEffective + 1, detail.db.levelMax));
			break;
		case OS_PR_Unit.OS_PR_UNIT_CATEGORY.upgrade_fire_speed:
			lblTargetLevel.text = string.Format("+{0}", Mathf.Min(detail.pd_unit.aFireSpeedEffective + 1, detail.db.levelMax));
			break;
		}

		// The price stays null in the max branch, because nothing can be bought there.
		OS_PR_Price price = null;
		switch(category) {
		case OS_PR_Unit.OS_PR_UNIT_CATEGORY.add_stock:
			// At full upgrade, both buttons are hidden and the max-only panel is shown instead.
			if (detail.pd_unit.isFullUpgraded_unit_count()) {
				btnBuy.gameObject.SetActive(false);
				btnComplete.gameObject.SetActive(false);
				pnlMaxOnly.SetActive(true);
				pnlNonMaxOnly.SetActive(false);
			}
			else {
				pnlMaxOnly.SetActive(false);
				pnlNonMaxOnly.SetActive(true);
				// The price is keyed by the next level (current + 1). The click handlers use the
				// same key, so the price shown is the one sent.
				price = OS_Products.instance.getUnitUpgradePrice(detail.db.unit_id, category, (int)detail.pd_unit.UnitCountEffective + 1);
				// While this stat's timer runs, the complete button shows the price to finish now.
				// Otherwise the buy button shows the buy price and the formatted completion time.
				if (detail.pd_unit != null && detail.pd_unit.counter_unit_count.isUpgradeInProgress()) {
					btnBuy.gameObject.SetActive(false);
					btnComplete.gameObject.SetActive(true);
					btnComplete.setPrice(price.complete_money_type, price.complete_price, TextManager.GetText("COMPLETE_IMMEDIATELY_TITLE"), category);
				}
				else {
					btnBuy.gameObject.SetActive(true);
					btnComplete.gameObject.SetActive(false);
					btnBuy.setPrice(price.buy_money_type, price.buy_price, TextManager.GetText("BTN_UGRADE_TITLE"), price.getFormattedCompleteTime());
				}
			}	
			// The slider gets the current value, the next value capped at the maximum, and the
			// maximum. At the cap the first two are equal. This runs in both the max and non-max
			// branches.
			slider.setValue(
				OS_UnitAbilityManager.instance.getUnitCountVal(detail.db.unit_id, (int)detail.pd_unit.UnitCountEffective),
				OS_UnitAbilityManager.instance.getUnitCountVal(detail.db.unit_id, Mathf.Min((int)detail.pd_unit.UnitCountEffective + 1, OS_Products.instance.getUnit(detail.pd_unit.unit_id).stockCountMax)),
				OS_UnitAbilityManager.instance.getUnitCountMaxVal(detail.db.unit_id)
			);
			break;
		case OS_PR_Unit.OS_PR_UNIT_CATEGORY.upgrade_attack_power:
			if (detail.pd_unit.isFullUpgraded_attack_power()) {
				btnBuy.gameObject.SetActive(false);
				btnComplete.gameObject.SetActive(false);
				pnlMaxOnly.SetActive(true);
				pnlNonMaxOnly.SetActive(false);
			}
			else {
				pnlMaxOnly.SetActive(false);
				pnlNonMaxOnly.SetActive(true);
				price = OS_Products.instance.getUnitUpgradePrice(detail.db.unit_id, category, (int)detail.pd_unit.aAttackPowerEffective + 1);
				if (detail.pd_unit != null && detail.pd_unit.counter_attack_power.isUpgradeInProgress()) {
					btnBuy.gameObject.SetActive(false);
					btnComplete.gameObject.SetActive(true);
					btnComplete.setPrice(price.complete_money_type, price.complete_price, TextManager.GetText("COMPLETE_IMMEDIATELY_TITLE"), category);
				}
				else {
					btnBuy.gameObject.SetActive(true);
					btnComplete.gameObject.SetActive(false);
					btnBuy.setPrice(price.buy_money_type, price.buy_price, TextManager.GetText("BTN_UGRADE_TITLE"), price.getFormattedCompleteTime());
				}
			}	
			// Attack power values also take the current fire speed level, which is held fixed in
			// all three calls so only the attack power level changes.
			slider.setValue(
				OS_UnitAbilityManager.instance.getUnitAttackPower(detail.db.unit_id, (int)detail.pd_unit.aAttackPowerEffective, (int)detail.pd_unit.aFireSpeedEffective),
				OS_UnitAbilityManager.instance.getUnitAttackPower(detail.db.unit_id, Mathf.Min((int)detail.pd_unit.aAttackPowerEffective + 1, detail.db.levelMax), (int)detail.pd_unit.aFireSpeedEffective),
				OS_UnitAbilityManager.instance.getUnitAttackPower(detail.db.unit_id, detail.db.levelMax, (int)detail.pd_unit.aFireSpeedEffective)
			);
			break;
		case OS_PR_Unit.OS_PR_UNIT_CATEGORY.upgrade_moving_speed:
			if (detail.pd_unit.isFullUpgraded_moving_speed()) {
				btnBuy.gameObject.SetActive(false);
				btnComplete.gameObject.SetActive(false);
				pnlMaxOnly.SetActive(true);
				pnlNonMaxOnly.SetActive(false);
			}
			else {
				pnlMaxOnly.SetActive(false);
				pnlNonMaxOnly.SetActive(true);
				price = OS_Products.instance.getUnitUpgradePrice(detail.db.unit_id, category, (int)detail.pd_unit.aMovingSpeedEffective + 1);
				if (detail.pd_unit != null && detail.pd_unit.counter_moving_speed.isUpgradeInProgress()) {
					btnBuy.gameObject.SetActive(false);
					btnComplete.gameObject.SetActive(true);
					btnComplete.setPrice(price.complete_money_type, price.complete_price, TextManager.GetText("COMPLETE_IMMEDIATELY_TITLE"), category);
				}
				else {
					btnBuy.gameObject.SetActive(true);
					btnComplete.gameObject.SetActive(false);
					btnBuy.setPrice(price.buy_money_type, price.buy_price, TextManager.GetText("BTN_UGRADE_TITLE"), price.getFormattedCompleteTime());
				}
			}	
			// Moving speed follows the same pattern: current, next capped at levelMax, and the
			// value at levelMax.
			slider.setValue(
				OS_UnitAbilityManager.instance.getUnitMovingSpeed(detail.db.unit_id, (int)detail.pd_unit.aMovingSpeedEffective),
				OS_UnitAbilityManager.instance.getUnitMovingSpeed(detail.db.unit_id, Mathf.Min((int)detail.pd_unit.aMovingSpeedEffective + 1, detail.db.levelMax)),
				OS_UnitAbilityManager.instance.getUnitMovingSpeed(detail.db.unit_id, detail.db.levelMax)
			);
			break;
		case OS_PR_Unit.OS_PR_UNIT_CATEGORY.upgrade_defense:
			if (detail.pd_unit.isFullUpgraded_defense()) {
				btnBuy.gameObject.SetActive(false);
				btnComplete.gameObject.SetActive(false);
				pnlMaxOnly.SetActive(true);
				pnlNonMaxOnly.SetActive(false);
			}
			else {
				pnlMaxOnly.SetActive(false);
				pnlNonMaxOnly.SetActive(true);
				price = OS_Products.instance.getUnitUpgradePrice(detail.db.unit_id, category, (int)detail.pd_unit.aDefenseEffective + 1);
				if (detail.pd_unit != null && detail.pd_unit.counter_defense.isUpgradeInProgress()) {
					btnBuy.gameObject.SetActive(false);
					btnComplete.gameObject.SetActive(true);
					btnComplete.setPrice(price.complete_money_type, price.complete_price, TextManager.GetText("COMPLETE_IMMEDIATELY_TITLE"), category);
				}
				else {
					btnBuy.gameObject.SetActive(true);
					btnComplete.gameObject.SetActive(false);
					btnBuy.setPrice(price.buy_money_type, price.buy_price, TextManager.GetText("BTN_UGRADE_TITLE"), price.getFormattedCompleteTime());
				}
			}	
			slider.setValue(
				OS_UnitAbilityManager.instance.getUnitDefense(detail.db.unit_id, (int)detail.pd_unit.aDefenseEffective),
				OS_UnitAbilityManager.instance.getUnitDefense(detail.db.unit_id, Mathf.Min((int)detail.pd_unit.aDefenseEffective + 1, detail.db.levelMax)),
				OS_UnitAbilityManager.instance.getUnitDefense(detail.db.unit_id, detail.db.levelMax)
			);
			break;
		case OS_PR_Unit.OS_PR_UNIT_CATEGORY.upgrade_attack_range:
			if (detail.pd_unit.isFullUpgraded_attack_range()) {
				btnBuy.gameObject.SetActive(false);
				btnComplete.gameObject.SetActive(false);
				pnlMaxOnly.SetActive(true);
				pnlNonMaxOnly.SetActive(false);
			}
			else {
				pnlMaxOnly.SetActive(false);
				pnlNonMaxOnly.SetActive(true);
				price = OS_Products.instance.getUnitUpgradePrice(detail.db.unit_id, category, (int)detail.pd_unit.aAttackRangeEffective + 1);
				if (detail.pd_unit != null && detail.pd_unit.counter_attack_range.isUpgradeInProgress()) {
					btnBuy.gameObject.SetActive(false);
					btnComplete.gameObject.SetActive(true);
					btnComplete.setPrice(price.complete_money_type, price.complete_price, TextManager.GetText("COMPLETE_IMMEDIATELY_TITLE"), category);
				}
				else {
					btnBuy.gameObject.SetActive(true);
					btnComplete.gameObject.SetActive(false);
					btnBuy.setPrice(price.buy_money_type, price.buy_price, TextManager.GetText("BTN_UGRADE_TITLE"), price.getFormattedCompleteTime());
				}
			}	
			slider.setValue(
				OS_UnitAbilityManager.instance.getUnitAttackRange(detail.db.unit_id, (int)detail.pd_unit.aAttackRangeEffective),
				OS_UnitAbilityManager.instance.getUnitAttackRange(detail.db.unit_id, Mathf.Min((int)detail.pd_unit.aAttackRangeEffective + 1, detail.db.levelMax)),
				OS_UnitAbilityManager.instance.getUnitAttackRange(detail.db.unit_id, detail.db.levelMax)
			);
			break;
		case OS_PR_Unit.OS_PR_UNIT_CATEGORY.upgrade_fire_speed:
			if (detail.pd_unit.isFullUpgraded_fire_speed()) {
				btnBuy.gameObject.SetActive(false);
				btnComplete.gameObject.SetActive(false);
				pnlMaxOnly.SetActive(true);
				pnlNonMaxOnly.SetActive(false);
			}
			else {
				pnlMaxOnly.SetActive(false);
				pnlNonMaxOnly.SetActive(true);
				price = OS_Products.instance.getUnitUpgradePrice(detail.db.unit_id, category, (int)detail.pd_unit.aFireSpeedEffective + 1);
				if (detail.pd_unit != null && detail.pd_unit.counter_fire_speed.isUpgradeInProgress()) {
					btnBuy.gameObject.SetActive(false);
					btnComplete.gameObject.SetActive(true);
					btnComplete.setPrice(price.complete_money_type, price.complete_price, TextManager.GetText("COMPLETE_IMMEDIATELY_TITLE"), category);
				}
				else {
					btnBuy.gameObject.SetActive(true);
					btnComplete.gameObject.SetActive(false);
					btnBuy.setPrice(price.buy_money_type, price.buy_price, TextManager.GetText("BTN_UGRADE_TITLE"), price.getFormattedCompleteTime());
				}
			}	
			// Fire speed is computed from its own level alone, unlike attack power.
			slider.setValue(
				OS_UnitAbilityManager.instance.getUnitFireSpeed(detail.db.unit_id, (int)detail.pd_unit.aFireSpeedEffective),
				OS_UnitAbilityManager.instance.getUnitFireSpeed(detail.db.unit_id, Mathf.Min((int)detail.pd_unit.aFireSpeedEffective + 1, detail.db.levelMax)),
				OS_UnitAbilityManager.instance.getUnitFireSpeed(detail.db.unit_id, detail.db.levelMax)
			);
			break;
		}
		
		// A new coroutine starts on every redraw, so quick redraws can overlap.
		StartCoroutine(coToggleCollider());
	}

	/// <summary>
	/// Waits one frame, disables the collider, waits another frame and re-enables it, so the
	/// collider is off for one frame.
	/// </summary>
	IEnumerator coToggleCollider() {
		yield return null;
		collider.enabled = false;
		yield return null;
		collider.enabled = true;
		yield return null;		
	}

	/// <summary>
	/// The price is looked up again from the current effective level rather than reused from the
	/// last redraw. If the level changed since then, the price follows the new level.
	/// </summary>
	public void OnClickBuyUpgrade() {
		OS_PR_Price price = null;
		switch(category) {
		case OS_PR_Unit.OS_PR_UNIT_CATEGORY.add_stock:
			price = OS_Products.instance.getUnitUpgradePrice(detail.db.unit_id, category, (int)detail.pd_unit.UnitCountEffective + 1); break;
		case OS_PR_Unit.OS_PR_UNIT_CATEGORY.upgrade_attack_power:
			price = OS_Products.instance.getUnitUpgradePrice(detail.db.unit_id, category, (int)detail.pd_unit.aAttackPowerEffective + 1); break;
		case OS_PR_Unit.OS_PR_UNIT_CATEGORY.upgrade_moving_speed:
			price = OS_Products.instance.getUnitUpgradePrice(detail.db.unit_id, category, (int)detail.pd_unit.aMovingSpeedEffective + 1); break;
		case OS_PR_Unit.OS_PR_UNIT_CATEGORY.upgrade_defense:
			price = OS_Products.instance.getUnitUpgradePrice(detail.db.unit_id, category, (int)detail.pd_unit.aDefenseEffective + 1); break;
		case OS_PR_Unit.OS_PR_UNIT_CATEGORY.upgrade_attack_range:
			price = OS_Products.instance.getUnitUpgradePrice(detail.db.unit_id, category, (int)detail.pd_unit.aAttackRangeEffective + 1); break;
		case OS_PR_Unit.OS_PR_UNIT_CATEGORY.upgrade_fire_speed:
			price = OS_Products.instance.getUnitUpgradePrice(detail.db.unit_id, category, (int)detail.pd_unit.aFireSpeedEffective + 1); break;
		}
		
		// The info panel receives the price object and performs the purchase.
		detail.onClickBuyUpgrade(price);
	}
	
	/// <summary>
	/// The same price lookup as for buying. The info panel takes the completion fields from the
	/// same object.
	/// </summary>
	public void OnClickBuyComplete() {
		OS_PR_Price price = null;
		switch(category) {
		case OS_PR_Unit.OS_PR_UNIT_CATEGORY.add_stock:
			price = OS_Products.instance.getUnitUpgradePrice(detail.db.unit_id, category, (int)detail.pd_unit.UnitCountEffective + 1); break;
		case OS_PR_Unit.OS_PR_UNIT_CATEGORY.upgrade_attack_power:
			price = OS_Products.instance.getUnitUpgradePrice(detail.db.unit_id, category, (int)detail.pd_unit.aAttackPowerEffective + 1); break;
		case OS_PR_Unit.OS_PR_UNIT_CATEGORY.upgrade_moving_speed:
			price = OS_Products.instance.getUnitUpgradePrice(detail.db.unit_id, category, (int)detail.pd_unit.aMovingSpeedEffective + 1); break;
		case OS_PR_Unit.OS_PR_UNIT_CATEGORY.upgrade_defense:
			price = OS_Products.instance.getUnitUpgradePrice(detail.db.unit_id, category, (int)detail.pd_unit.aDefenseEffective + 1); break;
		case OS_PR_Unit.OS_PR_UNIT_CATEGORY.upgrade_attack_range:
			price = OS_Products.instance.getUnitUpgradePrice(detail.db.unit_id, category, (int)detail.pd_unit.aAttackRangeEffective + 1); break;
		case OS_PR_Unit.OS_PR_UNIT_CATEGORY.upgrade_fire_speed:
			price = OS_Products.instance.getUnitUpgradePrice(detail.db.unit_id, category, (int)detail.pd_unit.aFireSpeedEffective + 1); break;
		}
		
		detail.onClickCompleteUpgrade(price);
	}
}
