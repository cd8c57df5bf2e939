/*
 * Reads one currency amount from KKHomeManager, choosing the getter by moneyType, and writes it to
 * a label in AppConfig.kScoreFormat.
 */
using UnityEngine;

/// <summary>
/// A label showing how much of one currency the player holds; refreshed whenever the money changes.
/// </summary>
public class UIMCS_MoneyLabel : MonoBehaviour {
	public enum MONEY_TYPE {
		coins,
		bills,
		coupons,
		points,
		commander_coupons
	}

	public MONEY_TYPE moneyType;
	public UILabel lblMoney;

	void OnEnable() {
		// Refreshes on every enable, so a panel reopened after the money changed shows the current
		// amount.
		onContentsUpdated();
	}

	public void onContentsUpdated() {
		if(lblMoney == null)
			lblMoney = GetComponent<UILabel>();
		// With no label found or no home manager yet, returns and leaves the label's previous text
		// unchanged.
		if(lblMoney == null || KKHomeManager.instance == null)
			return;

		int amount = 0;
		switch(moneyType) {
		case MONEY_TYPE.coins:
			amount = KKHomeManager.instance.getCoinsInPossesion();
			break;
		case MONEY_TYPE.bills:
			amount = KKHomeManager.instance.getBillsInPossesion();
			break;
		case MONEY_TYPE.coupons:
			amount = KKHomeManager.instance.getCoupons();
			break;
		case MONEY_TYPE.points:
			amount = KKHomeManager.instance.getPoints();
			break;
		case MONEY_TYPE.commander_coupons:
			amount = KKHomeManager.instance.CommanderCouponCnt;
			break;
		}
		lblMoney.text = amount.ToString(AppConfig.kScoreFormat);
	}
}
