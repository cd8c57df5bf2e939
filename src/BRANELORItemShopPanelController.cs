/*
 * Handles the shop panel's button callbacks: selecting an item or skill cell fills the detail
 * panel, buy and start buttons hand off to the home manager, and equip requests pass a slot-limit
 * check before coSelectItem sends the choice to the server. Local equip state in
 * GameProgressManager changes only after a reply with ok status, and afterwards a broadcast asks
 * child components to refresh. Choosing one sonicrush item also deselects the other, and the first
 * successful equip shows a one-time notice stored in SecuredPlayerPrefs.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class BRANELORItemShopPanelController : MonoBehaviour {

	/// <summary>
	/// UIPanel - shop에서 발생하는 후속 행위를 처리하는 클래스이다.
	/// </summary>
	public UIMCS_ItemShopDetailPanel detailPanel;
	/// <summary>
	/// When true, the start button calls doStartGame directly instead of the manager's onGameStart
	/// path.
	/// </summary>
	public bool startSkipServerTicket=false;

	public void OnEnable() {
		onContentsUpdated();
	}

	void onContentsUpdated() {
	}

	public void OnDisable() {
		
	}
	// Use this for initialization
	void Start () 
	{
	}
	
	/// <summary>
	/// Only the items and skills types reach the detail panel; any other type leaves it unchanged.
	/// </summary>
	void updateDetailPanel(UIMCS_CellShopItem.SHOP_ITEM_TYPE itemType, int index) {
		if(itemType == UIMCS_CellShopItem.SHOP_ITEM_TYPE.items) {
			detailPanel.setItemDetails(itemType, index);
		}
		else if(itemType == UIMCS_CellShopItem.SHOP_ITEM_TYPE.skills) {
			detailPanel.setItemDetails(itemType, index);
		}
	}


	void onClickBuyItem()
	{
		// A skill that is fully upgraded is not bought: the empty branch does nothing, and every
		// other case starts the manager's buy coroutine on this component.
		if(detailPanel.ItemType == UIMCS_CellShopItem.SHOP_ITEM_TYPE.skills &&
			GameProgressManager.GetInstance().isSkillFullyUpgraded(detailPanel.ItemIndex)) {
		}
		else {
			StartCoroutine(KKHomeManager.instance.onBuyItem_Stockable(detailPanel.ItemType, detailPanel.ItemIndex));
		}
	}

	public void onGameStart() {
		if(startSkipServerTicket==true)
		{
			KKHomeManager.instance.doStartGame();
		}
		else
		{
			KKHomeManager.instance.onGameStart();
		}
	}

	/// <summary>
	/// UIButton.current is the button whose click is being handled, so these handlers must be wired
	/// to buttons carrying a UIMCS_CellShopItem; the index is zero-based, so item_001 shows index
	/// 0.
	/// </summary>
	public void OnSelect_item_001() {
		UIButton.current.GetComponent<UIMCS_CellShopItem>().onSelected();
		updateDetailPanel(UIMCS_CellShopItem.SHOP_ITEM_TYPE.items, 0);
	}
	public void OnSelect_item_002() {
		UIButton.current.GetComponent<UIMCS_CellShopItem>().onSelected();
		updateDetailPanel(UIMCS_CellShopItem.SHOP_ITEM_TYPE.items, 1);
	}
	public void OnSelect_item_003() {
		UIButton.current.GetComponent<UIMCS_CellShopItem>().onSelected();
		updateDetailPanel(UIMCS_CellShopItem.SHOP_ITEM_TYPE.items, 2);
	}
	public void OnSelect_item_004() {
		UIButton.current.GetComponent<UIMCS_CellShopItem>().onSelected();
		updateDetailPanel(UIMCS_CellShopItem.SHOP_ITEM_TYPE.items, 3);
	}
	/// <summary>
	/// Skill handlers follow the same pattern with the skills type and indices 0 to 2.
	/// </summary>
	public void OnSelect_skill_001() {
		UIButton.current.GetComponent<UIMCS_CellShopItem>().onSelected();
		updateDetailPanel(UIMCS_CellShopItem.SHOP_ITEM_TYPE.skills, 0);
	}
	public void OnSelect_skill_002() {
		UIButton.current.GetComponent<UIMCS_CellShopItem>().onSelected();
		updateDetailPanel(UIMCS_CellShopItem.SHOP_ITEM_TYPE.skills, 1);
	}
	public void OnSelect_skill_003() {
		UIButton.current.GetComponent<UIMCS_CellShopItem>().onSelected();
		updateDetailPanel(UIMCS_CellShopItem.SHOP_ITEM_TYPE.skills, 2);
	}

	void OnPurchaseQtyToggle(bool on) 
	{
		KakaoLBManager.instance.OnPurchaseQtyToggle(on);
	}

	/// <summary>
	/// Ignores its arguments and only triggers the refresh broadcast.
	/// </summary>
	void OnClickItemIcon(EquipTag.ITEM_TAG itemTag, int panelItemsIndex) {
		onNeedUpdateState();
	}
	
	bool isEquipSystemNoticed() {
		// Reads a 0/1 flag; a missing key counts as not yet noticed.
		return SecuredPlayerPrefs.GetInt("DF_EQUIP_ITEM_NOTICED", 0) == 1;
	}
	void setEquipSystemNoticed() {
		SecuredPlayerPrefs.SetInt("DF_EQUIP_ITEM_NOTICED", 1);
		SecuredPlayerPrefs.Save();
	}
	void doWarnNoticeOnce() {
		// The flag is written and saved before the alert, so the notice appears at most once, even
		// across restarts.
		if(isEquipSystemNoticed() == false) {
			setEquipSystemNoticed();
			KakaoLBManager.instance.alert(TextManager.GetText("EQUIP_INFO_NOTICE_TITLE"), TextManager.GetText("EQUIP_INFO_NOTICE_BODY"));
		}
	}

	void OnEquipItemIcon(EquipTag.ITEM_TAG itemTag, int panelItemsIndex) {
		
	}
	/// <summary>
	/// Equipping is refused when the other slots are already full: here that means all five
	/// non-sonicrush items are equipped. The 2 km item is not counted, and equipping 1 km deselects
	/// it in coSelectItem. The check runs whatever isActive is, so an unequip request is refused
	/// under the same condition.
	/// </summary>
	void onBuy1Km(bool isActive) {
		bool equip_0 = GameProgressManager.GetInstance().isItemEquipped(EquipTag.ITEM_TAG.lucky_godness);
		bool equip_1 = GameProgressManager.GetInstance().isItemEquipped(EquipTag.ITEM_TAG.strong_body);
		bool equip_2 = GameProgressManager.GetInstance().isItemEquipped(EquipTag.ITEM_TAG.long_item);
		bool equip_3 = GameProgressManager.GetInstance().isItemEquipped(EquipTag.ITEM_TAG.high_exp);
		bool equip_4 = GameProgressManager.GetInstance().isItemEquipped(EquipTag.ITEM_TAG.strong_bullet);
		bool equip_5 = GameProgressManager.GetInstance().isItemEquipped(EquipTag.ITEM_TAG.sonicrush_1km);
		bool equip_6 = GameProgressManager.GetInstance().isItemEquipped(EquipTag.ITEM_TAG.sonicrush_2km);

		if(equip_1 && equip_2 && equip_3 && equip_4 && equip_0) {
			KakaoLBManager.instance.alert(TextManager.GetText("CANT_EQUIP_ITEM_TITLE"), TextManager.GetText("CANT_EQUIP_ITEM_LUCKY_GODNESS"));
		}
		else {
			onBuyItem(EquipTag.ITEM_TAG.sonicrush_1km, isActive);
		}
	}
	void onBuy2Km(bool isActive) {
		bool equip_0 = GameProgressManager.GetInstance().isItemEquipped(EquipTag.ITEM_TAG.lucky_godness);
		bool equip_1 = GameProgressManager.GetInstance().isItemEquipped(EquipTag.ITEM_TAG.strong_body);
		bool equip_2 = GameProgressManager.GetInstance().isItemEquipped(EquipTag.ITEM_TAG.long_item);
		bool equip_3 = GameProgressManager.GetInstance().isItemEquipped(EquipTag.ITEM_TAG.high_exp);
		bool equip_4 = GameProgressManager.GetInstance().isItemEquipped(EquipTag.ITEM_TAG.strong_bullet);
		bool equip_5 = GameProgressManager.GetInstance().isItemEquipped(EquipTag.ITEM_TAG.sonicrush_1km);
		bool equip_6 = GameProgressManager.GetInstance().isItemEquipped(EquipTag.ITEM_TAG.sonicrush_2km);
		
		if(equip_1 && equip_2 && equip_3 && equip_4 && equip_0) {
			KakaoLBManager.instance.alert(TextManager.GetText("CANT_EQUIP_ITEM_TITLE"), TextManager.GetText("CANT_EQUIP_ITEM_LUCKY_GODNESS"));
		}
		else {
			onBuyItem(EquipTag.ITEM_TAG.sonicrush_2km, isActive);	
		}
	}
	/// <summary>
	/// For a regular item, the limit is reached when the other four regular items and either
	/// sonicrush item are equipped. With lucky_godness, long_item, high_exp, strong_bullet and
	/// sonicrush_1km equipped, strong_body is refused; with neither sonicrush equipped, it goes
	/// through. The same pattern repeats for the following items, each leaving its own tag out of
	/// the condition.
	/// </summary>
	void onBuy_strong_body(bool isActive) {
		bool equip_0 = GameProgressManager.GetInstance().isItemEquipped(EquipTag.ITEM_TAG.lucky_godness);
		bool equip_1 = GameProgressManager.GetInstance().isItemEquipped(EquipTag.ITEM_TAG.strong_body);
		bool equip_2 = GameProgressManager.GetInstance().isItemEquipped(EquipTag.ITEM_TAG.long_item);
		bool equip_3 = GameProgressManager.GetInstance().isItemEquipped(EquipTag.ITEM_TAG.high_exp);
		bool equip_4 = GameProgressManager.GetInstance().isItemEquipped(EquipTag.ITEM_TAG.strong_bullet);
		bool equip_5 = GameProgressManager.GetInstance().isItemEquipped(EquipTag.ITEM_TAG.sonicrush_1km);
		bool equip_6 = GameProgressManager.GetInstance().isItemEquipped(EquipTag.ITEM_TAG.sonicrush_2km);
		
		if(equip_0 && equip_2 && equip_3 && equip_4 && (equip_5 || equip_6)) {
			KakaoLBManager.instance.alert(TextManager.GetText("CANT_EQUIP_ITEM_TITLE"), TextManager.GetText("CANT_EQUIP_ITEM_LUCKY_GODNESS"));
		}
		else {
			onBuyItem(EquipTag.ITEM_TAG.strong_body, isActive);	
		}
	}
	void onBuy_long_item(bool isActive) {
		bool equip_0 = GameProgressManager.GetInstance().isItemEquipped(EquipTag.ITEM_TAG.lucky_godness);
		bool equip_1 = GameProgressManager.GetInstance().isItemEquipped(EquipTag.ITEM_TAG.strong_body);
		bool equip_2 = GameProgressManager.GetInstance().isItemEquipped(EquipTag.ITEM_TAG.long_item);
		bool equip_3 = GameProgressManager.GetInstance().isItemEquipped(EquipTag.ITEM_TAG.high_exp);
		bool equip_4 = GameProgressManager.GetInstance().isItemEquipped(EquipTag.ITEM_TAG.strong_bullet);
		bool equip_5 = GameProgressManager.GetInstance().isItemEquipped(EquipTag.ITEM_TAG.sonicrush_1km);
		bool equip_6 = GameProgressManager.GetInstance().isItemEquipped(EquipTag.ITEM_TAG.sonicrush_2km);
		
		if(equip_1 && equip_0 && equip_3 && equip_4 && (equip_5 || equip_6)) {
			KakaoLBManager.instance.alert(TextManager.GetText("CANT_EQUIP_ITEM_TITLE"), TextManager.GetText("CANT_EQUIP_ITEM_LUCKY_GODNESS"));
		}
		else {
			onBuyItem(EquipTag.ITEM_TAG.long_item, isActive);	
		}
	}
	void onBuy_high_exp(bool isActive) {
		bool equip_0 = GameProgressManager.GetInstance().isItemEquipped(EquipTag.ITEM_TAG.lucky_godness);
		bool equip_1 = GameProgressManager.GetInstance().isItemEquipped(EquipTag.ITEM_TAG.strong_body);
		bool equip_2 = GameProgressManager.GetInstance().isItemEquipped(EquipTag.ITEM_TAG.long_item);
		bool equip_3 = GameProgressManager.GetInstance().isItemEquipped(EquipTag.ITEM_TAG.high_exp);
		bool equip_4 = GameProgressManager.GetInstance().isItemEquipped(EquipTag.ITEM_TAG.strong_bullet);
		bool equip_5 = GameProgressManager.GetInstance().isItemEquipped(EquipTag.ITEM_TAG.sonicrush_1km);
		bool equip_6 = GameProgressManager.GetInstance().isItemEquipped(EquipTag.ITEM_TAG.sonicrush_2km);
		
		if(equip_1 && equip_2 && equip_0 && equip_4 && (equip_5 || equip_6)) {
			KakaoLBManager.instance.alert(TextManager.GetText("CANT_EQUIP_ITEM_TITLE"), TextManager.GetText("CANT_EQUIP_ITEM_LUCKY_GODNESS"));
		}
		else {
			onBuyItem(EquipTag.ITEM_TAG.high_exp, isActive);	
		}
	}
	void onBuy_strong_bullet(bool isActive) {
		bool equip_0 = GameProgressManager.GetInstance().isItemEquipped(EquipTag.ITEM_TAG.lucky_godness);
		bool equip_1 = GameProgressManager.GetInstance().isItemEquipped(EquipTag.ITEM_TAG.strong_body);
		bool equip_2 = GameProgressManager.GetInstance().isItemEquipped(EquipTag.ITEM_TAG.long_item);
		bool equip_3 = GameProgressManager.GetInstance().isItemEquipped(EquipTag.ITEM_TAG.high_exp);
		bool equip_4 = GameProgressManager.GetInstance().isItemEquipped(EquipTag.ITEM_TAG.strong_bullet);
		bool equip_5 = GameProgressManager.GetInstance().isItemEquipped(EquipTag.ITEM_TAG.sonicrush_1km);
		bool equip_6 = GameProgressManager.GetInstance().isItemEquipped(EquipTag.ITEM_TAG.sonicrush_2km);
		
		if(equip_1 && equip_2 && equip_3 && equip_0 && (equip_5 || equip_6)) {
			KakaoLBManager.instance.alert(TextManager.GetText("CANT_EQUIP_ITEM_TITLE"), TextManager.GetText("CANT_EQUIP_ITEM_LUCKY_GODNESS"));
		}
		else {
			onBuyItem(EquipTag.ITEM_TAG.strong_bullet, isActive);	
		}
	}
	/// <summary>
	/// The tag being bought is not read here, so the check covers only the other six tags.
	/// </summary>
	void onBuy_lucky_godness(bool isActive) {
		bool equip_1 = GameProgressManager.GetInstance().isItemEquipped(EquipTag.ITEM_TAG.strong_body);
		bool equip_2 = GameProgressManager.GetInstance().isItemEquipped(EquipTag.ITEM_TAG.long_item);
		bool equip_3 = GameProgressManager.GetInstance().isItemEquipped(EquipTag.ITEM_TAG.high_exp);
		bool equip_4 = GameProgressManager.GetInstance().isItemEquipped(EquipTag.ITEM_TAG.strong_bullet);
		bool equip_5 = GameProgressManager.GetInstance().isItemEquipped(EquipTag.ITEM_TAG.sonicrush_1km);
		bool equip_6 = GameProgressManager.GetInstance().isItemEquipped(EquipTag.ITEM_TAG.sonicrush_2km);
		
		if(equip_1 && equip_2 && equip_3 && equip_4 && (equip_5 || equip_6)) {
			// Every refusal uses the same title and body text keys, whichever item was chosen.
			KakaoLBManager.instance.alert(TextManager.GetText("CANT_EQUIP_ITEM_TITLE"), TextManager.GetText("CANT_EQUIP_ITEM_LUCKY_GODNESS"));
		}
		else {
			onBuyItem(EquipTag.ITEM_TAG.lucky_godness, isActive);
		}
	}


	void onBuyItem(EquipTag.ITEM_TAG itemTag, bool isActive) {
		// Runs on this component, so the request stops if this GameObject is deactivated midway.
		StartCoroutine(coBuyItem(itemTag, isActive));
	}
	IEnumerator coBuyItem(EquipTag.ITEM_TAG itemTag, bool isActive) {
		// Waits for the whole request, including any sonicrush deselect, with the loading
		// indicator shown, before the refresh.
		yield return StartCoroutine(coSelectItem(itemTag, isActive, true));
		onNeedUpdateState();
	}
	
	void onNeedUpdateState() {
		// Sends onNeedUpdateContents to this object and all its children; DontRequireReceiver
		// means no error is logged where no component implements it.
		gameObject.BroadcastMessage("onNeedUpdateContents", SendMessageOptions.DontRequireReceiver);
	}

	public IEnumerator coSelectItem(EquipTag.ITEM_TAG itemTag, bool selected, bool showLoading) {
		// Builds a query fragment such as "&strong_body=1" to equip or "&strong_body=0" to
		// unequip, which is passed to the server utility's select URL.
		string qry = "&"+itemTag.ToString()+"="+(selected ? "1" : "0");
		MCSWWW www = new MCSWWW(BRANELORServerUtil.instance.getURL_item_select(qry));
		if(showLoading) {
			KKHomeTools.setLoading(true);		
		}
		// Blocks this coroutine until the request finishes; the status is read only afterwards.
		yield return StartCoroutine(BRANELORServerUtil.instance.coRequestWWW(www));
		
		// Any status other than ok leaves local equip state untouched, so local state changes only
		// when the server accepted the change.
		if(www.wwwStatus == MCSWWW.WWW_STATUS.ok) {
			if(selected) {
				GameProgressManager.GetInstance().setItemEquip(itemTag);

				// The two sonicrush items exclude each other: equipping one sends a deselect for
				// the other without its own loading toggle, so the outer indicator is not switched
				// off early.
				if(itemTag == EquipTag.ITEM_TAG.sonicrush_1km) {
					yield return StartCoroutine(coSelectItem(EquipTag.ITEM_TAG.sonicrush_2km, false, false));
				}
				else if(itemTag == EquipTag.ITEM_TAG.sonicrush_2km) {
					yield return StartCoroutine(coSelectItem(EquipTag.ITEM_TAG.sonicrush_1km, false, false));
				}

				// Only equips reach this; the notice check runs after any nested deselect has
				// finished.
				doWarnNoticeOnce();
			}
			else {
				GameProgressManager.GetInstance().setItemUnequip(itemTag);
			}
		}
		
		// Reached after both ok and failed replies, so the indicator set above is cleared in
		// either case.
		if(showLoading) {
			KKHomeTools.setLoading(false);		
		}
		
	}
}
