using UnityEngine;
using System.Collections;

/// <summary>
/// The detail side of the unit upgrade window: follows the unit picked in the list, shows the unlock,
/// add-first-unit or upgrade page for it, and carries out the purchases its rows ask for.
/// </summary>
public class OS_UI_UnitSelectedInfoPanel : MonoBehaviour {
	public OS_UA_Unit db;
	// Null while the player has no data for this unit.
	public OS_PD_UnitLevel pd_unit;

	public UILabel lblUnitName;
	public UISprite imgUnitThumb;

	public GameObject pnlLocked;
	public GameObject pnlAddNew;
	public GameObject pnlUpgrade;

	void OnEnable() {
		BRANELORUnitPropWindowCell.OnUnitCellSelected += HandleOnUnitCellSelected;
		OS_PlayerData.OnPlayerDataUpdated += HandleOnPlayerDataUpdated;
		OS_UnitLevelCounter.OnUnitUpgradeFinished += HandleOnUnitUpgradeFinished;
	}

	void OnDisable() {
		BRANELORUnitPropWindowCell.OnUnitCellSelected -= HandleOnUnitCellSelected;
		OS_PlayerData.OnPlayerDataUpdated -= HandleOnPlayerDataUpdated;
		OS_UnitLevelCounter.OnUnitUpgradeFinished -= HandleOnUnitUpgradeFinished;
	}

	void HandleOnUnitCellSelected(string unit_id) {
		db = OS_UnitAbilityManager.instance.getUnit(unit_id);
		refresh();
	}

	void HandleOnPlayerDataUpdated() {
		refresh();
	}

	void HandleOnUnitUpgradeFinished(string unit_id) {
		if(db != null && db.unit_id == unit_id)
			refresh();
	}

	void refresh() {
		if(db == null)
			return;
		pd_unit = OS_PlayerData.instance.getUnit(db.unit_id);

		if(lblUnitName != null)
			lblUnitName.text = db.unit_name;
		if(imgUnitThumb != null)
			imgUnitThumb.spriteName = string.Format("u_{0}_shop", db.unit_id);

		bool locked = OS_UnitAbilityManager.instance.isLocked(db.unit_id, pd_unit);
		bool noUnit = !locked && (pd_unit == null || pd_unit.UnitCountEffective <= 0);
		if(pnlLocked != null)
			pnlLocked.SetActive(locked);
		if(pnlAddNew != null)
			pnlAddNew.SetActive(noUnit);
		if(pnlUpgrade != null)
			pnlUpgrade.SetActive(!locked && !noUnit);

		foreach(MonoBehaviour mb in GetComponentsInChildren<MonoBehaviour>()) {
			IUpgradeContentsPanel panel = mb as IUpgradeContentsPanel;
			if(panel != null)
				panel.invalidate();
		}
	}

	public void onClickBuyUnlock(OS_PR_Price price) {
		if(price == null)
			return;
		StartCoroutine(coBuy(price.complete_money_type, price.complete_price,
			BRANELORServerUtil.instance.getURL_buy_unlock(price.pr_id, 1)));
	}

	public void onClickBuyUpgrade(OS_PR_Price price) {
		if(price == null)
			return;
		StartCoroutine(coBuy(price.buy_money_type, price.buy_price,
			BRANELORServerUtil.instance.getURL_buy_upgrade(price.pr_id, 1)));
	}

	public void onClickCompleteUpgrade(OS_PR_Price price) {
		if(price == null)
			return;
		StartCoroutine(coBuy(price.complete_money_type, price.complete_price,
			BRANELORServerUtil.instance.getURL_complete_upgrade(price.pr_id, 1)));
	}

	/// <summary>
	/// The budget is checked here first; the server then takes the money and answers with the new
	/// state, which redraws the panel through the player data update.
	/// </summary>
	IEnumerator coBuy(string moneyType, int price, string url) {
		GameProgressManager.PRICE_TYPE prty = BRANELORSysUtil.ToPriceType(moneyType);
		if(KKHomeManager.instance.hasEnoughBudget(price, prty)) {
			MCSWWW www = new MCSWWW(url);
			KKHomeTools.setLoading(true);
			yield return StartCoroutine(BRANELORServerUtil.instance.coRequestWWW(www));
			KKHomeTools.setLoading(false);
			if(www.wwwStatus == MCSWWW.WWW_STATUS.ok) {
				Hashtable r = (Hashtable)DorroRix.MiniJSON.jsonDecode(www.www.text);
				GameProgressManager.GetInstance().syncResult(r);
				if(KakaoLBManager.instance != null)
					KakaoLBManager.instance.upgradeResultFx();
				refresh();
			}
		}
		else {
			yield return StartCoroutine(KKHomeManager.instance.confirmOpenBudgetShop(prty));
		}
	}
}
