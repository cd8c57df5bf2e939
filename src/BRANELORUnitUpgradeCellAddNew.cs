/*
 * Drives the panel for adding the unit itself rather than upgrading a stat, always using the
 * add_stock category at level 1. doUpdatePanel finds the enclosing info panel and fills the title,
 * description and subtitle templates with the unit name. It then shows either the buy button or
 * the complete button, depending on the unit-count counter. It redraws on invalidate and when a
 * commander upgrade finishes, and both click handlers pass the level-1 add_stock price to the info
 * panel.
 */
using UnityEngine;

public class BRANELORUnitUpgradeCellAddNew : MonoBehaviour, IUpgradeContentsPanel
{
	public UIMCS_TimedUpgradePriceBtn btnBuy;
	public UIMCS_CompletePriceBtn btnComplete;
	
	public UILabel lblTitle;
	public UILabel lblDescription;
	public UILabel lblSubTitle;

	/// <summary>
	/// These are templates in which every "##UNIT_NAME##" is replaced with the unit's name.
	/// </summary>
	public string db_title;
	public string db_description;
	public string db_subtitle;
	
	public UILabel lblTargetLevel;

	private OS_UI_UnitSelectedInfoPanel detail;
	
	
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
		
		doUpdatePanel();
	}

	// Use this for initialization
	void Start ()
	{	
		detail = NGUITools.FindInParents<OS_UI_UnitSelectedInfoPanel>(gameObject);
	}


	void doUpdatePanel() {
		detail = NGUITools.FindInParents<OS_UI_UnitSelectedInfoPanel>(gameObject);

		print(detail.db.unit_id);

		lblTitle.text = db_title.Replace("##UNIT_NAME##", detail.db.unit_name);
		lblDescription.text = db_description.Replace("##UNIT_NAME##", detail.db.unit_name);
		lblSubTitle.text = db_subtitle.Replace("##UNIT_NAME##", detail.db.unit_name);

		// The target is always "0" here, whatever the unit's current state.
		lblTargetLevel.text = "0";

		// A null pd_unit falls through to the buy button.
		if (detail.pd_unit != null && detail.pd_unit.counter_unit_count.isUpgradeInProgress()) {
			btnBuy.gameObject.SetActive(false);
			btnComplete.gameObject.SetActive(true);
			
			// Both branches use the same fixed key, add_stock at level 1, whatever the unit's
			// count.
			OS_PR_Price price = OS_Products.instance.getUnitUpgradePrice(detail.db.unit_id, OS_PR_Unit.OS_PR_UNIT_CATEGORY.add_stock, 1);
			
			btnComplete.setPrice(price.complete_money_type, price.complete_price, TextManager.GetText("COMPLETE_IMMEDIATELY_TITLE"), OS_PR_Unit.OS_PR_UNIT_CATEGORY.add_stock);
		}
		else {

            btnBuy.gameObject.SetActive(true);
			btnComplete.gameObject.SetActive(false);
			
			OS_PR_Price price = OS_Products.instance.getUnitUpgradePrice(detail.db.unit_id, OS_PR_Unit.OS_PR_UNIT_CATEGORY.add_stock, 1);
			
			btnBuy.setPrice(price.buy_money_type, price.buy_price, TextManager.GetText("ADD_UNIT_TITLE"), price.getFormattedCompleteTime());
		}
	}

	public void OnClickBuyUpgrade() {
		// The same key as the displayed price, so the purchase matches the label.
		OS_PR_Price price = OS_Products.instance.getUnitUpgradePrice(detail.db.unit_id, OS_PR_Unit.OS_PR_UNIT_CATEGORY.add_stock, 1);

		detail.onClickBuyUpgrade(price);
	}
	
	public void OnClickBuyComplete() {
		OS_PR_Price price = null;
		
		price = OS_Products.instance.getUnitUpgradePrice(detail.db.unit_id, OS_PR_Unit.OS_PR_UNIT_CATEGORY.add_stock, 1);

		detail.onClickCompleteUpgrade(price);
	}
}
