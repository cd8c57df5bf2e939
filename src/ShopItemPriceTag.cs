/*
 * Shows a shop cell's price tag each time it is enabled. It displays the icon matching its price
 * type and the price text, and makes the price panel visible. The price type is looked up by
 * itemType and index, the price by index alone.
 */
using UnityEngine;

public class ShopItemPriceTag : MonoBehaviour {

	public UIMCS_CellShopItem.SHOP_ITEM_TYPE itemType;
    public int index;

	public UIDragPanelContents panelPrice;
	public UILabel lblPrice;
	public UISprite[] priceTypeIcons;
		
	void OnEnable(){
		onNeedUpdateContents();
	}

	// Use this for initialization
	void Start () {
	}
	
	/// <summary>
	/// Items and skills both take their price from getItemPrice by index; any other type uses 0 in
	/// the budget check.
	/// </summary>
	bool isAffordable(){
		GameProgressManager.PRICE_TYPE priceType = GameProgressManager.GetInstance().getItemPriceType(itemType, index);
		int price = 0;
		
		if(itemType == UIMCS_CellShopItem.SHOP_ITEM_TYPE.items){
			price = GameProgressManager.GetInstance().getItemPrice(index);
		}else if(itemType == UIMCS_CellShopItem.SHOP_ITEM_TYPE.skills){
			price = GameProgressManager.GetInstance().getItemPrice(index);
		}
		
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
		GameProgressManager.PRICE_TYPE priceType = GameProgressManager.GetInstance().getItemPriceType(itemType, index);
		if(priceType == GameProgressManager.PRICE_TYPE.none) return;
				
		for(int i=0; i < priceTypeIcons.Length; i++){
			priceTypeIcons[i].gameObject.SetActive(false);
		}
		
		// Value 1 of the price type maps to icon 0; type none returns earlier and leaves the icons
		// as they were.
		priceTypeIcons[((int)priceType)-1].gameObject.SetActive(true);
		
	}
	
	/// <summary>
	/// No purchase quantity is applied here; item types other than items and skills show 0.
	/// </summary>
	void setPriceText(){
		int price = 0;
		
		if(itemType == UIMCS_CellShopItem.SHOP_ITEM_TYPE.items){
			price = GameProgressManager.GetInstance().getItemPrice(index);
		}else if(itemType == UIMCS_CellShopItem.SHOP_ITEM_TYPE.skills){
			price = GameProgressManager.GetInstance().getItemPrice(index);
		}
		
		lblPrice.text = price.ToString(AppConfig.kScoreFormat);
	}
}
