/*
 * Sets a price button's formatted amount and shows just the icon for its currency type, or
 * relabels the button as fully upgraded.
 */
using UnityEngine;
using KKUnityExtension;

public class UIMCS_PlayerPropPriceBtn : MonoBehaviour {
	
	public UILabel lblPrice;
	public UISprite[] priceTypeIcons;
	public UIPanel pnlPrice;

	public void setPrice(string priceType, int price) {
		// Enum.Parse is case-sensitive and throws ArgumentException if the string is not a
		// PRICE_TYPE name.
		this.setPrice( (GameProgressManager.PRICE_TYPE)System.Enum.Parse( typeof(GameProgressManager.PRICE_TYPE), priceType ), price );
	}

	public void setPrice(GameProgressManager.PRICE_TYPE priceType, int price) {

		lblPrice.text = price.ToString(AppConfig.kScoreFormat);
		
		for( int i = 0; i < priceTypeIcons.Length; ++i ) {
						
			priceTypeIcons[i].gameObject.SetActive(false);
		}
		
		// The icon array is offset by one, so enum value 1 uses icons[0]; a value of 0 or one
		// beyond the array length throws IndexOutOfRangeException.
		priceTypeIcons[(int)priceType-1].gameObject.SetActive(true);
	}

	public void setFullUpgraded(bool isFullyUpgraded) {

		if (isFullyUpgraded) {
			BRANELORExtensions.setTitle(GetComponent<UIImageButton>(), TextManager.GetText("FULLY_UPGRADED"));
			
			if (pnlPrice != null) {
				
				pnlPrice.gameObject.SetActive(false);
			}
		}
		else if (pnlPrice != null) {
			
			pnlPrice.gameObject.SetActive(true);
		}
	}
}
