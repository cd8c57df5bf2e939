using UnityEngine;

/// <summary>
/// A buy button showing a price with its currency icon, a title, and how long the purchase takes.
/// </summary>
public class UIMCS_TimedUpgradePriceBtn : MonoBehaviour {
	public UILabel lblTitle;
	public UILabel lblPrice;
	public UILabel lblTime;
	// One icon per currency, in PRICE_TYPE order from coins.
	public UISprite[] priceTypeIcons = new UISprite[0];

	public void setPrice(GameProgressManager.PRICE_TYPE priceType, int price) {
		if(lblPrice != null)
			lblPrice.text = price.ToString(AppConfig.kScoreFormat);
		for(int i = 0; i < priceTypeIcons.Length; i++) {
			priceTypeIcons[i].gameObject.SetActive(i == (int)priceType - 1);
		}
	}

	/// <summary>
	/// An empty time hides the time label (the purchase completes at once).
	/// </summary>
	public void setPrice(string priceType, int price, string title, string time) {
		setPrice(BRANELORSysUtil.ToPriceType(priceType), price);
		if(lblTitle != null)
			lblTitle.text = title;
		if(lblTime != null) {
			lblTime.text = time;
			lblTime.gameObject.SetActive(!string.IsNullOrEmpty(time));
		}
	}
}
