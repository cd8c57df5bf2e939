/*
 * Shows the price of a stock item each time its object is enabled. It displays an icon for the
 * price type and the unit price multiplied by the current purchase quantity, and makes the price
 * panel visible. The price type and unit price come from GameProgressManager by item_index.
 */
using UnityEngine;

public class ShopItemPanelStockItem : MonoBehaviour {
	public int item_index;
	public UILabel nextLevelToBuy;
	public UIDragPanelContents panelPrice;
	public UILabel lblPrice;
	public UISprite[] priceTypeIcons;
	public UIImageButton btnUpgrade;
	public UILabel upgradeTitle;

	void OnEnable(){
		onNeedUpdateContents();
	}

	// Use this for initialization
	void Start () {
	}

	bool isAffordable(){
		GameProgressManager.PRICE_TYPE priceType = GameProgressManager.GetInstance().getItemPriceType(UIMCS_CellShopItem.SHOP_ITEM_TYPE.items, item_index);
		int price = GameProgressManager.GetInstance().getItemPrice(item_index);
		return KKHomeManager.instance.hasEnoughBudget(price, priceType);
	}
	
	void onNeedUpdateContents () {
		if(isAffordable()){
			setPriceIcon();
			setPriceText();
			panelPrice.gameObject.SetActive(true);
		}else{
			setPriceIcon();
			setPriceText();

			panelPrice.gameObject.SetActive(true);
			
		}
	}

	void setPriceIcon(){
		GameProgressManager.PRICE_TYPE priceType = GameProgressManager.GetInstance().getItemPriceType(UIMCS_CellShopItem.SHOP_ITEM_TYPE.items, item_index);
		print(" ************** pricetype:"+priceType);
		if(priceType == GameProgressManager.PRICE_TYPE.none) return;
		
		for(int i=0; i < priceTypeIcons.Length; i++){
			priceTypeIcons[i].gameObject.SetActive(false);
		}
		
		// Icons are indexed by the price type's value minus one, so the type with value 1 shows
		// icon 0. All icons are hidden first so that only one stays visible, and type none leaves
		// them unchanged.
		priceTypeIcons[((int)priceType)-1].gameObject.SetActive(true);
		
	}
	
	void setPriceText(){
		// Unit price times purchase quantity: a price of 150 at quantity 3 shows 450, formatted
		// with kScoreFormat.
		int price = GameProgressManager.GetInstance().getItemPrice(item_index) * KKHomeManager.instance.getPurchaseQty() ;
		lblPrice.text = price.ToString(AppConfig.kScoreFormat);
	}
}
