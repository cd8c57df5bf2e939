// The host's table, the lobby's stage select with its item shop, the unit and player prop windows and
// the shops: the popups the lobby opens by path, and the buttons in the lobby that open them.
using System;
using UnityEngine;

public static partial class SceneTable
{
	static partial void AddLobbyShops(BRANELORHomeController home, KakaoLBManager lb, Transform anchor)
	{
		Host.Prefabs["UI/panel battle area select"] = BattleAreaSelect;
		Host.Prefabs["stage cell"] = StageCell;
	}

	// The stage select (area tabs, stage grid, the picked stage's detail, start) beside the item shop
	// (stock items with their detail and buy button, the boosts to equip).
	static GameObject BattleAreaSelect()
	{
		GameObject root = MessageBox("panel battle area select", null, "Select stage", "", null, "Close");

		UIPanel stages = Panel("panel stage select", root.transform);
		BRANELORStageSelectPanelController sc = stages.gameObject.AddComponent<BRANELORStageSelectPanelController>();
		GameObject scroll = Host.Make("scroll", stages.transform, typeof(UIPanel), typeof(UIScrollView));
		sc.grid = Host.Make("grid", scroll.transform, typeof(UIGrid), typeof(UIMCS_StageSelectGrid)).GetComponent<UIMCS_StageSelectGrid>();
		sc.grid.cellPrefab = Host.LoadPrefab("stage cell");
		sc.detailInfo = Host.Make("detail", stages.transform, typeof(OS_UIStageSelectDetailInfo)).GetComponent<OS_UIStageSelectDetailInfo>();
		sc.detailInfo.lblStageName = Label("lblStageName", sc.detailInfo.transform, "");
		sc.detailInfo.lblDescription = Label("lblDescription", sc.detailInfo.transform, "");
		sc.detailInfo.lblUnlockLevel = Label("lblUnlockLevel", sc.detailInfo.transform, "");
		sc.detailInfo.stars = new GameObject[3];
		for (int i = 0; i < 3; i++)
			sc.detailInfo.stars[i] = Sprite("star" + (i + 1), sc.detailInfo.transform, "star_on").gameObject;
		sc.blockLockPanel = Label("blockLockPanel", stages.transform, "Area locked").gameObject;
		sc.pnlUnlockedOnly = Host.Make("pnlUnlockedOnly", stages.transform);
		sc.pnlLockedOnly = Label("pnlLockedOnly", stages.transform, "Locked").gameObject;
		sc.btnStart = Button("btnStart", sc.pnlUnlockedOnly.transform, stages.gameObject, "onGameStart", "Start");

		UIPanel shop = Panel("panel item shop", root.transform);
		BRANELORItemShopPanelController ic = shop.gameObject.AddComponent<BRANELORItemShopPanelController>();
		Host.LeaveUnset(ic, "detailPanel");
		// The boosts: a checkbox each, that tells the shop its new state as the checkbox's message does.
		string[] boosts = { "lucky_godness", "strong_body", "long_item", "high_exp", "strong_bullet", "1Km", "2Km" };
		EquipTag.ITEM_TAG[] tags = { EquipTag.ITEM_TAG.lucky_godness, EquipTag.ITEM_TAG.strong_body, EquipTag.ITEM_TAG.long_item,
			EquipTag.ITEM_TAG.high_exp, EquipTag.ITEM_TAG.strong_bullet, EquipTag.ITEM_TAG.sonicrush_1km, EquipTag.ITEM_TAG.sonicrush_2km };
		for (int i = 0; i < boosts.Length; i++)
		{
			GameObject box = Host.Make("equip_" + tags[i], shop.transform, typeof(BoxCollider), typeof(UICheckbox), typeof(ShopItemPanelCheckBox));
			UICheckbox check = box.GetComponent<UICheckbox>();
			box.GetComponent<ShopItemPanelCheckBox>().checkbox = check;
			box.GetComponent<ShopItemPanelCheckBox>().itemId = tags[i];
			Label("Label", box.transform, tags[i].ToString());
			string message = boosts[i].EndsWith("Km") ? "onBuy" + boosts[i] : "onBuy_" + boosts[i];
			CheckboxMessage m = box.AddComponent<CheckboxMessage>();
			m.eventReceiver = shop.gameObject;
			m.functionName = message;
			check.onChange.Add(new EventDelegate(m, "OnChange"));
		}
		return root;
	}

	static GameObject StageCell()
	{
		GameObject go = Host.Make("stage cell", typeof(BoxCollider), typeof(UIMCS_CellStageSelect));
		UIMCS_CellStageSelect cell = go.GetComponent<UIMCS_CellStageSelect>();
		cell.lblStageNo = Label("lblStageNo", go.transform, "");
		cell.uiLocked = Sprite("uiLocked", go.transform, "stage_locked").gameObject;
		cell.uiSelected = Sprite("uiSelected", go.transform, "stage_selected").gameObject;
		return go;
	}
}

// A checkbox's message to its receiver with its new state, as NGUI's checkbox sends functionName(isChecked)
// to eventReceiver.
public class CheckboxMessage : MonoBehaviour
{
	public GameObject eventReceiver;
	public string functionName;

	void OnChange()
	{
		eventReceiver.SendMessage(functionName, UIToggle.current.value, SendMessageOptions.DontRequireReceiver);
	}
}
