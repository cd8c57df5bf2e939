using UnityEngine;

/// <summary>
/// The detail box of the item shop: name, description, price and how many are held of the item
/// (or the level of the skill) picked in the shop; the buy button buys what it shows.
/// </summary>
public class UIMCS_ItemShopDetailPanel : MonoBehaviour {
	public UILabel lblName;
	public UILabel lblDescription;
	public UILabel lblPrice;
	public UILabel lblCount;
	// One icon per currency, in PRICE_TYPE order from coins.
	public UISprite[] priceTypeIcons = new UISprite[0];

	// The shop's kind: the box opens on its first item or skill.
	public UIMCS_CellShopItem.SHOP_ITEM_TYPE ItemType;
	public int ItemIndex { get; private set; }

	void Start() {
		setItemDetails(ItemType, ItemIndex);
	}

	// After a buy the lobby's contents update: the count held follows.
	void onContentsUpdated() {
		setItemDetails(ItemType, ItemIndex);
	}

	public void setItemDetails(UIMCS_CellShopItem.SHOP_ITEM_TYPE itemType, int index) {
		ItemType = itemType;
		ItemIndex = index;

		GameProgressManager gpm = GameProgressManager.GetInstance();
		string key = itemType.ToString().ToUpper() + "_" + (index + 1).ToString("000");
		if(lblName != null)
			lblName.text = TextManager.GetText("SHOP_" + key + "_NAME");
		if(lblDescription != null)
			lblDescription.text = TextManager.GetText("SHOP_" + key + "_DESC");

		int price = 0;
		string count = string.Empty;
		if(itemType == UIMCS_CellShopItem.SHOP_ITEM_TYPE.items) {
			price = gpm.getItemPrice(index);
			if(gpm.Items != null && gpm.item_price != null)
				count = gpm.getItemCount(index).ToString();
		}
		else if(gpm.Items != null && gpm.skills_upgrade_price != null) {
			// A skill costs the price of its next level; a full skill shows its level only.
			int level = gpm.getSkillLevel(index);
			count = "Lv." + level;
			if(!gpm.isSkillFullyUpgraded(index))
				price = gpm.getSkillUpgradePrice(index, level + 1);
		}

		if(lblPrice != null)
			lblPrice.text = price.ToString(AppConfig.kScoreFormat);
		if(lblCount != null)
			lblCount.text = count;

		GameProgressManager.PRICE_TYPE priceType = gpm.getItemPriceType(itemType, index);
		for(int i = 0; i < priceTypeIcons.Length; i++) {
			priceTypeIcons[i].gameObject.SetActive(i == (int)priceType - 1);
		}
	}
}
