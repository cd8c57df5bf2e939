/*
 * Shows a unit's unlock condition and unlock price inside the parent unit info panel, and passes
 * an unlock click on to that panel. The panel is looked up from the parents in Start and again on
 * every refresh. Refreshes run on invalidate() and whenever a commander upgrade finishes while
 * this object is enabled.
 */
using UnityEngine;

public class BRANELORUnitUpgradeCellUnlock : MonoBehaviour, IUpgradeContentsPanel {
	public UIMCS_TimedUpgradePriceBtn btnUnlock;
	public UILabel lblUnlockCondition;
	public string fmtUnlockCondition;
	OS_UI_UnitSelectedInfoPanel detail;
	
	private void OnEnable() {
		OS_PD_CommanderInfo.OnCommanderSLUpgradeFinished += HandleOnCommanderSLUpgradeFinished;
	}
	
	private void OnDisable() {
		OS_PD_CommanderInfo.OnCommanderSLUpgradeFinished -= HandleOnCommanderSLUpgradeFinished;
	}
	
	void HandleOnCommanderSLUpgradeFinished (string commander_id, float new_level)
	{
		print("HandleOnCommanderSLUpgradeFinished");
		doUpdatePanel ();
	}
	
	
	public void invalidate () {
		doUpdatePanel();
	}
		
	// Use this for initialization
	void Start () {
		detail = NGUITools.FindInParents<OS_UI_UnitSelectedInfoPanel>(gameObject);	
	}
	
	void doUpdatePanel() {
		// Finding the parent panel again here keeps detail set even if a refresh arrives before
		// Start has run.
		detail = NGUITools.FindInParents<OS_UI_UnitSelectedInfoPanel>(gameObject);
		print(detail.db.unit_id);
		
		lblUnlockCondition.text = string.Format(this.fmtUnlockCondition, 
			TextManager.GetText("UNLOCK_CONDITION_" + detail.db.unlock_condition.ToString() + "_TITLE"),
			detail.db.unlock_coindition_val);
		
		// update price
		OS_PR_Price p = OS_Products.instance.getUnitUpgradePrice(detail.db.unit_id, OS_PR_Unit.OS_PR_UNIT_CATEGORY.unlock, 0);
		btnUnlock.setPrice(p.complete_money_type, p.complete_price,
			TextManager.GetText("UNLOCK_NOW_TITLE"),
			string.Empty
		);
	}
	
	public void OnClickUnlock() {
		
		// The displayed price is fetched with 0 as the last argument, and the purchase price with
		// 1.
		OS_PR_Price p = OS_Products.instance.getUnitUpgradePrice(detail.db.unit_id, OS_PR_Unit.OS_PR_UNIT_CATEGORY.unlock, 1);
		detail.onClickBuyUnlock(p);
	}
}
