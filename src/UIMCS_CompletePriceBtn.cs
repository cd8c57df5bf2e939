using UnityEngine;

/// <summary>
/// A button paying a price at once (to finish an upgrade now, or to take a reward): the price with
/// its currency icon and a title.
/// </summary>
public class UIMCS_CompletePriceBtn : MonoBehaviour {
	public UILabel lblTitle;
	public UILabel lblPrice;
	// One icon per currency, in PRICE_TYPE order from coins.
	public UISprite[] priceTypeIcons = new UISprite[0];

	// What the button completes, for the upgrade rows.
	public OS_PR_Unit.OS_PR_UNIT_CATEGORY category;

	public void setPrice(GameProgressManager.PRICE_TYPE priceType, int price) {
		if(lblPrice != null)
			lblPrice.text = price.ToString(AppConfig.kScoreFormat);
		for(int i = 0; i < priceTypeIcons.Length; i++) {
			priceTypeIcons[i].gameObject.SetActive(i == (int)priceType - 1);
		}
	}

	public void setPrice(string priceType, int price, string title, OS_PR_Unit.OS_PR_UNIT_CATEGORY category) {
		this.category = category;
		setPrice(BRANELORSysUtil.ToPriceType(priceType), price);
		if(lblTitle != null)
			lblTitle.text = title;
	}
}
