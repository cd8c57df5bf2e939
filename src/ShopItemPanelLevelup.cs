/*
 * Holds UI references for an upgrade panel (labels, price panel, price icons, button); its Start,
 * content refresh and price methods have empty bodies.
 */
using UnityEngine;

public class ShopItemPanelLevelup : MonoBehaviour {
	public UILabel nextLevelToBuy;
	public UILabel currentLevel;
	public UIDragPanelContents panelPrice;
	public UILabel lblPrice;
	public UISprite[] priceTypeIcons;
	public UIImageButton btnUpgrade;
	public UILabel upgradeTitle;
	public UIPanel panelUpgradeInfo;

	int activePlaneIndex;
	
	// Use this for initialization
	void Start () {
	}
	
	void onNeedUpdateContents () {


		
	}

	void setPriceIcon(){

	}

	void setPriceText(){
	}

	
}
