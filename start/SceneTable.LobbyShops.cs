// The host's table, the lobby's stage select with its item shop, the unit and player prop windows and
// the shops: the popups the lobby opens by path, and the buttons in the lobby that open them.
using UnityEngine;

public static partial class SceneTable
{
	/// <summary>
	/// Registers the lobby's popup factories by key, then adds the lobby buttons under
	/// home.pnlContents. Every button except the coupon one targets KakaoLBManager's object, where
	/// its named handler runs.
	/// </summary>
	static partial void AddLobbyShops(BRANELORHomeController home, KakaoLBManager lb, Transform anchor)
	{
		Host.Prefabs["UI/panel battle area select"] = BattleAreaSelect;
		// The stage cell factory that BattleAreaSelect reads back as its grid's cell prefab.
		Host.Prefabs["stage cell"] = StageCell;
		Host.Prefabs["UI/player_prop_window_units"] = UnitsWindow;
		Host.Prefabs["UI/player_prop_window_cell_units"] = UnitCell;
		Host.Prefabs["UI/panel friend help"] = FriendHelpBox;
		// The key friend help ties this list registration to the ListBox call in FriendHelpBox.
		// FriendHelpCell fills in each Cell_FriendHelp.
		RegisterList("friend help", typeof(UIMCSGridFriendHelp), typeof(Cell_FriendHelp), FriendHelpCell);

		Host.Prefabs["UI/panel spin"] = SpinBox;
		Host.Prefabs["UI/panel space spin"] = SpaceSpinBox;
		Host.Prefabs["UI/panel shop commander coupon"] = CouponShop;
		Host.Prefabs["UI/panel shop coin"] = CoinShop;
		Host.Prefabs["UI/panel shop goldbar"] = GoldbarShop;
		Host.Prefabs["UI/panel shop goldbar extra"] = GoldbarOffer;

		Button("btnUnits", home.pnlContents.transform, lb.gameObject, "onPlayerPropWindow_units", "Units");
		// The points box opens the prize wheel; the coin and gold bar shops open from the offers to buy
		// more when short of them.
		Button("btnPointBox", home.pnlContents.transform, lb.gameObject, "onClickPointBox", "Spin");
		// This one button targets KKHomeManager's instance, which is read while the lobby is
		// built, so that manager must already exist by then.
		Button("btnCouponShop", home.pnlContents.transform, KKHomeManager.instance.gameObject, "openCommanderCouponShop", "Coupons");
		Button("btnGoldbarOffer", home.pnlContents.transform, lb.gameObject, "coShowGoldBarShopExtra", "Offer");
		Button("btnSpaceSpin", home.pnlContents.transform, lb.gameObject, "pickSpaceSpin", "Space");
		Host.Prefabs["UI/panel shop instructor"] = InstructorShop;
		Button("btnInstructorShop", home.pnlContents.transform, lb.gameObject, "onClickInstructorShop", "Instructors");

		// The player's coins and gold bars.
		Money("coins", home.pnlContents.transform, UIMCS_MoneyLabel.MONEY_TYPE.coins, "icon_coin");
		Money("bills", home.pnlContents.transform, UIMCS_MoneyLabel.MONEY_TYPE.bills, "icon_bill");
	}

	/// <summary>
	/// Builds a holder with an icon and a money label. The UIMCS_MoneyLabel sits on the same object
	/// as the UILabel it drives, and only its MONEY_TYPE tells the coins and bills displays apart.
	/// </summary>
	static void Money(string name, Transform parent, UIMCS_MoneyLabel.MONEY_TYPE type, string icon)
	{
		GameObject go = Host.Make(name, parent);
		Sprite("icon", go.transform, icon);
		UIMCS_MoneyLabel money = Label("lblMoney", go.transform, "").gameObject.AddComponent<UIMCS_MoneyLabel>();
		money.moneyType = type;
		money.lblMoney = money.GetComponent<UILabel>();
	}

	// The points prize wheel: three wheels that stop one after the other, the free and the paid spin.
	static GameObject SpinBox()
	{
		// Besides what MessageBox makes, only UIMCSSpinBox is added. Its fields are wired by hand
		// below.
		GameObject root = MessageBox("panel spin", null, "Prize wheel", "", null, null, typeof(UIMCSSpinBox));
		UIMCSSpinBox box = root.GetComponent<UIMCSSpinBox>();
		// This wheel has eight prizes; the space spin box below sets six.
		box.prizeCount = 8;
		box.lblFreeCouponCnt = Label("lblFreeCouponCnt", root.transform, "");
		// ImageButton is Button plus a UIImageButton. All three buttons target the root, where
		// UIMCSSpinBox receives the named calls.
		box.btnPickFree = ImageButton("btnPickFree", root.transform, root, "onClickFreeSpin", "Free spin");
		box.btnPickCharge = ImageButton("btnPickCharge", root.transform, root, "onClickCharge", "");
		box.btnClose = ImageButton("btnClose", root.transform, root, "onClickClose", "Close");
		box.pnlSpinFull = Panel("pnlSpinFull", root.transform);
		box.pnlSpinCharging = Panel("pnlSpinCharging", root.transform);
		box.pnlChargeInstruction = Panel("pnlChargeInstruction", root.transform);
		Label("Label", box.pnlChargeInstruction.transform, "The free spin is charging");
		box.pnlFreeAvailableInstruction = Panel("pnlFreeAvailableInstruction", root.transform);
		Label("Label", box.pnlFreeAvailableInstruction.transform, "A free spin is ready");
		// This box has no light beam sprites, so both fields are left unset. SpaceSpinBox gives
		// its own box two.
		Host.LeaveUnset(box, "bgLightBeam1");
		Host.LeaveUnset(box, "bgLightBeam2");
		// Three slots, filled back to front by the loop below.
		box.wheels = new SpinWheelControl[3];
		for (int i = 2; i >= 0; i--)
		{
			// Names are one-based and appear in creation order: wheel3, then wheel2, then wheel1.
			SpinWheelControl w = Host.Make("wheel" + (i + 1), root.transform, typeof(SpinWheelControl)).GetComponent<SpinWheelControl>();
			w.cellHeight = 100;
			w.iconWidth = 100;
			w.stopTime = 0.4f;
			w.spinBox = box;
			w.cellTop = Sprite("cellTop", w.transform, "");
			w.cellBottom = Sprite("cellBottom", w.transform, "");
			w.itemNm = Label("itemNm", w.transform, "");
			// The loop runs from i = 2 down, so wheels[i + 1] already exists when it is read.
			// wheel3 gets null, wheel2 gets wheel3 and wheel1 gets wheel2, which gives the chain
			// wheel1 to wheel2 to wheel3.
			w.nextWheel = i < 2 ? box.wheels[i + 1] : null;
			// The last wheel's null next is also recorded as left unset, as it is for the single
			// space wheel.
			if (i == 2)
				Host.LeaveUnset(w, "nextWheel");
			box.wheels[i] = w;
		}
		// firstWheel is index 0, the wheel made last, at the head of the chain.
		box.firstWheel = box.wheels[0];
		return root;
	}

	// The bonus-mode wheel: one wheel, the result label.
	static GameObject SpaceSpinBox()
	{
		GameObject root = MessageBox("panel space spin", null, "Space mode", "", null, null, typeof(UIMCSSpaceSpinBox));
		UIMCSSpaceSpinBox box = root.GetComponent<UIMCSSpaceSpinBox>();
		box.prizeCount = 6;
		box.lblSpinResult = Label("lblSpinResult", root.transform, "");
		box.bgLightBeam1 = Sprite("bgLightBeam1", root.transform, "light_beam");
		box.bgLightBeam2 = Sprite("bgLightBeam2", root.transform, "light_beam");
		// A single SpaceSpinWheelControl. Unlike the three points wheels, it gets no iconWidth.
		SpaceSpinWheelControl w = Host.Make("wheel", root.transform, typeof(SpaceSpinWheelControl)).GetComponent<SpaceSpinWheelControl>();
		w.cellHeight = 100;
		w.stopTime = 0.4f;
		w.spinBox = box;
		w.cellTop = Sprite("cellTop", w.transform, "");
		w.cellBottom = Sprite("cellBottom", w.transform, "");
		w.itemNm = Label("itemNm", w.transform, "");
		// With only one wheel there is no next one, so nextWheel stays unset.
		Host.LeaveUnset(w, "nextWheel");
		// The one wheel is both the whole list and its first wheel.
		box.wheels = new SpaceSpinWheelControl[] { w };
		box.firstWheel = w;
		return root;
	}

	static UIImageButton ImageButton(string name, Transform parent, GameObject target, string function, string caption)
	{
		return Button(name, parent, target, function, caption).gameObject.AddComponent<UIImageButton>();
	}

	static GameObject CouponShop()
	{
		GameObject root = MessageBox("panel shop commander coupon", null, "Commander coupons", "", null, "Close", typeof(UIMCSMessageBox), typeof(CommanderCouponShopControl));
		CommanderCouponShopControl c = root.GetComponent<CommanderCouponShopControl>();
		// The coupon quantity label is a one-element array. The price button calls onBuyCoupon on
		// the root's CommanderCouponShopControl.
		c.lblQty = new UILabel[] { Label("lblQty", root.transform, "") };
		c.btnBuy = PriceButton("btnBuyCoupon", root.transform, root, "onBuyCoupon");
		return root;
	}

	static GameObject InstructorShop()
	{
		GameObject root = MessageBox("panel shop instructor", null, "Instructors", "", null, "Close", typeof(UIMCSMessageBox), typeof(InstructorShopControl));
		InstructorShopControl c = root.GetComponent<InstructorShopControl>();
		// The quantity label and buy button sit under pnlNoMaxOnly, while the message label is
		// pnlMaxOnly itself. The two are siblings, so either can be hidden without the other.
		c.pnlNoMaxOnly = Host.Make("pnlNoMaxOnly", root.transform);
		c.pnlMaxOnly = Label("pnlMaxOnly", root.transform, "All instructors hired").gameObject;
		c.lblQty = new UILabel[] { Label("lblQty", c.pnlNoMaxOnly.transform, "") };
		c.btnBuy = PriceButton("btnBuyInstructor", c.pnlNoMaxOnly.transform, root, "onBuyInstructor");
		return root;
	}

	// The coin packs, paid in gold bars, and the gold bar packs, paid in money: a quantity, a price and
	// a buy button each.
	static GameObject CoinShop()
	{
		GameObject root = MessageBox("panel shop coin", null, "Coins", "", null, "Close", typeof(UIMCSMessageBox), typeof(CoinlShopControl));
		CoinlShopControl c = root.GetComponent<CoinlShopControl>();
		c.lblQty = new UILabel[3];
		c.lblPrice = new UILabel[3];
		// Three packs, each a button named btnBuyCoin0N whose click calls onBuyCoin0N on the root.
		// For i = 2 that is btnBuyCoin03 and onBuyCoin03.
		for (int i = 0; i < 3; i++)
		{
			UIButton b = Button("btnBuyCoin0" + (i + 1), root.transform, root, "onBuyCoin0" + (i + 1), "");
			// The quantity and price labels sit inside their button and land at the loop's index
			// in each array.
			c.lblQty[i] = Label("lblQty", b.transform, "");
			c.lblPrice[i] = Label("lblPrice", b.transform, "");
		}
		return root;
	}

	static GameObject GoldbarShop()
	{
		// This box carries no shop script of its own. Each pack child gets its own
		// GoldBarShopControl instead.
		GameObject root = MessageBox("panel shop goldbar", null, "Gold bars", "", null, "Close");
		// i runs from 1 to 2, so product_index is one-based: goldbar 1 has index 1 and goldbar 2
		// has index 2.
		for (int i = 1; i <= 2; i++)
		{
			GameObject go = Host.Make("goldbar " + i, root.transform, typeof(GoldBarShopControl));
			GoldBarShopControl g = go.GetComponent<GoldBarShopControl>();
			g.product_index = i;
			// A composite format with two-digit padding, so the number 1 formats as goldbar_01 and
			// 12 as goldbar_12.
			g.goldbarImgFormatString = "goldbar_{0:00}";
			g.goldbarImg = Sprite("goldbarImg", go.transform, "");
			g.lblQty = new UILabel[] { Label("lblQty", go.transform, "") };
			g.lblPrice = new UILabel[] { Label("lblPrice", go.transform, "") };
			// The event bill panel holds the event quantity and remaining labels, so hiding it
			// hides both.
			g.pnlEventBill = Host.Make("pnlEventBill", go.transform);
			g.lblEventBillQty = Label("lblEventBillQty", g.pnlEventBill.transform, "");
			g.lblRemaining = Label("lblRemaining", g.pnlEventBill.transform, "");
			// Both buy buttons call onBuyGoldbar, but each targets its own pack object, so the
			// call reaches that pack's GoldBarShopControl.
			Button("btnBuyGoldbar" + i, go.transform, go, "onBuyGoldbar", "Buy");
		}
		return root;
	}

	// The timed gold bar offer: its own box with a countdown bar; it closes itself when time runs out.
	static GameObject GoldbarOffer()
	{
		// Built without MessageBox, so the panel, labels and both buttons a message box would
		// carry are wired into UIMCSGoldbarShopExtra by hand. pnlMessageBox is the root's own
		// UIPanel.
		GameObject root = Host.Make("panel shop goldbar extra", typeof(UIPanel), typeof(UIMCSGoldbarShopExtra));
		UIMCSGoldbarShopExtra o = root.GetComponent<UIMCSGoldbarShopExtra>();
		o.pnlMessageBox = root.GetComponent<UIPanel>();
		o.lblTitle = Label("lblTitle", root.transform, "");
		o.lblBody = Label("lblBody", root.transform, "");
		o.lblPrice = Label("lblPrice", root.transform, "");
		o.lblOriginalQty = Label("lblOriginalQty", root.transform, "");
		o.lblExtraQty = Label("lblExtraQty", root.transform, "");
		// The remaining time is shown on a UISlider.
		o.progressBarRemainingTime = Host.Make("progressBarRemainingTime", root.transform, typeof(UISlider)).GetComponent<UISlider>();
		// Buy calls onBuyExtra and Close calls onClickBtnNegative, both on the root.
		o.btnPositive = ImageButton("btnBuyExtra", root.transform, root, "onBuyExtra", "Buy");
		o.btnNegative = ImageButton("btnNegative", root.transform, root, "onClickBtnNegative", "Close");
		return root;
	}

	// The unit upgrade window: the ally units listed on the left, the picked unit's unlock, first unit
	// or upgrade rows on the right.
	static GameObject UnitsWindow()
	{
		GameObject root = MessageBox("player_prop_window_units", null, "Units", "", null, "Close", typeof(UIMCSMessageBox), typeof(BRANELORUnitPopupWindowController));
		BRANELORUnitPopupWindowController w = root.GetComponent<BRANELORUnitPopupWindowController>();
		w.propType = GameProgressManager.PLAYER_PROP.units;
		// The unit grid sits inside a panel with a UIScrollView.
		GameObject scroll = Host.Make("scroll", root.transform, typeof(UIPanel), typeof(UIScrollView));
		w.grid = Host.Make("grid", scroll.transform, typeof(UIGrid)).GetComponent<UIGrid>();

		// The detail side holds three panels, locked, add new and upgrade, each built below.
		OS_UI_UnitSelectedInfoPanel detail = Host.Make("detail", root.transform, typeof(OS_UI_UnitSelectedInfoPanel)).GetComponent<OS_UI_UnitSelectedInfoPanel>();
		detail.lblUnitName = Label("lblUnitName", detail.transform, "");
		detail.imgUnitThumb = Sprite("imgUnitThumb", detail.transform, "");
		detail.pnlLocked = Host.Make("pnlLocked", detail.transform, typeof(BRANELORUnitUpgradeCellUnlock));
		BRANELORUnitUpgradeCellUnlock unlock = detail.pnlLocked.GetComponent<BRANELORUnitUpgradeCellUnlock>();
		// A format string with two placeholders for the unlock condition.
		unlock.fmtUnlockCondition = "Unlocks with {0} {1}";
		unlock.btnUnlock = PriceButton("btnUnlock", detail.pnlLocked.transform, detail.pnlLocked, "OnClickUnlock");
		detail.pnlAddNew = Host.Make("pnlAddNew", detail.transform, typeof(BRANELORUnitUpgradeCellAddNew));
		BRANELORUnitUpgradeCellAddNew add = detail.pnlAddNew.GetComponent<BRANELORUnitUpgradeCellAddNew>();
		// The add-new title and description carry the ##UNIT_NAME## token; the subtitle is empty.
		add.db_title = "##UNIT_NAME##";
		add.db_description = "Hire the first ##UNIT_NAME##";
		add.db_subtitle = "";
		// Both buttons target the add-new panel itself and call OnClickBuyUpgrade and
		// OnClickBuyComplete there.
		add.btnBuy = PriceButton("btnBuy", add.transform, add.gameObject, "OnClickBuyUpgrade");
		add.btnComplete = CompleteButton("btnComplete", add.transform, add.gameObject, "OnClickBuyComplete");
		detail.pnlUpgrade = Host.Make("pnlUpgrade", detail.transform);
		// Six rows, one per upgrade category, in this order.
		UpgradeRow("row_add_stock", detail.pnlUpgrade.transform, OS_PR_Unit.OS_PR_UNIT_CATEGORY.add_stock);
		UpgradeRow("row_attack_power", detail.pnlUpgrade.transform, OS_PR_Unit.OS_PR_UNIT_CATEGORY.upgrade_attack_power);
		UpgradeRow("row_moving_speed", detail.pnlUpgrade.transform, OS_PR_Unit.OS_PR_UNIT_CATEGORY.upgrade_moving_speed);
		UpgradeRow("row_defense", detail.pnlUpgrade.transform, OS_PR_Unit.OS_PR_UNIT_CATEGORY.upgrade_defense);
		UpgradeRow("row_attack_range", detail.pnlUpgrade.transform, OS_PR_Unit.OS_PR_UNIT_CATEGORY.upgrade_attack_range);
		UpgradeRow("row_fire_speed", detail.pnlUpgrade.transform, OS_PR_Unit.OS_PR_UNIT_CATEGORY.upgrade_fire_speed);
		return root;
	}

	static void UpgradeRow(string name, Transform parent, OS_PR_Unit.OS_PR_UNIT_CATEGORY category)
	{
		GameObject go = Host.Make(name, parent, typeof(BoxCollider), typeof(BRANELORUnitUpgradeCell));
		BRANELORUnitUpgradeCell row = go.GetComponent<BRANELORUnitUpgradeCell>();
		row.category = category;
		// The enum joins the string by its name, so add_stock asks TextManager for
		// UPGRADE_CATEGORY_add_stock.
		Label("lblCategory", go.transform, TextManager.GetText("UPGRADE_CATEGORY_" + category));
		row.lblTargetLevel = Label("lblTargetLevel", go.transform, "");
		// The buttons live under pnlNonMaxOnly, a sibling of the MAX label, so the row can show
		// one in place of the other.
		row.pnlNonMaxOnly = Host.Make("pnlNonMaxOnly", go.transform);
		row.pnlMaxOnly = Label("pnlMaxOnly", go.transform, "MAX").gameObject;
		// Button names carry the category, for example btnBuy_upgrade_defense, so the six rows'
		// buttons differ. Both buttons target the row object.
		row.btnBuy = PriceButton("btnBuy_" + category, row.pnlNonMaxOnly.transform, go, "OnClickBuyUpgrade");
		row.btnComplete = CompleteButton("btnComplete_" + category, row.pnlNonMaxOnly.transform, go, "OnClickBuyComplete");
		// detail is left unset when the row is built.
		Host.LeaveUnset(row, "detail");
	}

	// A buy button with its price, currency icons (coins, bills) and the time the upgrade takes.
	static UIMCS_TimedUpgradePriceBtn PriceButton(string name, Transform parent, GameObject target, string function)
	{
		// The caption is empty. The Label child under the button becomes lblTitle, so Button must
		// give every button such a child.
		UIButton b = Button(name, parent, target, function, "");
		UIMCS_TimedUpgradePriceBtn p = b.gameObject.AddComponent<UIMCS_TimedUpgradePriceBtn>();
		p.lblTitle = b.transform.Find("Label").GetComponent<UILabel>();
		p.lblPrice = Label("lblPrice", b.transform, "");
		p.lblTime = Label("lblTime", b.transform, "");
		// The currency icons are in a fixed order, coins at 0 and bills at 1. CompleteButton and
		// the shop detail panel use the same order.
		p.priceTypeIcons = new UISprite[] { Sprite("coins", b.transform, "icon_coin"), Sprite("bills", b.transform, "icon_bill") };
		return p;
	}

	/// <summary>
	/// The same as PriceButton without the time label.
	/// </summary>
	static UIMCS_CompletePriceBtn CompleteButton(string name, Transform parent, GameObject target, string function)
	{
		UIButton b = Button(name, parent, target, function, "");
		UIMCS_CompletePriceBtn p = b.gameObject.AddComponent<UIMCS_CompletePriceBtn>();
		p.lblTitle = b.transform.Find("Label").GetComponent<UILabel>();
		p.lblPrice = Label("lblPrice", b.transform, "");
		p.priceTypeIcons = new UISprite[] { Sprite("coins", b.transform, "icon_coin"), Sprite("bills", b.transform, "icon_bill") };
		return p;
	}

	// A unit of the list: a tap selects it.
	static GameObject UnitCell()
	{
		GameObject go = Host.Make("unit cell", typeof(BoxCollider), typeof(UIButtonMessage), typeof(BRANELORUnitPropWindowCell));
		// A tap sends OnCellSelected; the message target is left unset here.
		go.GetComponent<UIButtonMessage>().functionName = "OnCellSelected";
		Host.LeaveUnset(go.GetComponent<UIButtonMessage>(), "target");
		BRANELORUnitPropWindowCell c = go.GetComponent<BRANELORUnitPropWindowCell>();
		// The selected mark is a sprite with UIMCS_TogglablePanel on it.
		c.uiSelected = Sprite("uiSelected", go.transform, "cell_selected").gameObject.AddComponent<UIMCS_TogglablePanel>();
		c.propName = Label("propName", go.transform, "");
		c.lblunitCnt = Label("lblunitCnt", go.transform, "");
		c.lblAttackPower = Label("lblAttackPower", go.transform, "");
		c.uiLocked = Sprite("uiLocked", go.transform, "unit_locked").gameObject;
		return go;
	}

	// The stage select (area tabs, stage grid, the picked stage's detail, start) beside the item shop
	// (stock items with their detail and buy button, the boosts to equip).
	static GameObject BattleAreaSelect()
	{
		// One box with two sibling panels: the stage select and the item shop.
		GameObject root = MessageBox("panel battle area select", null, "Select stage", "", null, "Close");

		UIPanel stages = Panel("panel stage select", root.transform);
		BRANELORStageSelectPanelController sc = stages.gameObject.AddComponent<BRANELORStageSelectPanelController>();
		GameObject scroll = Host.Make("scroll", stages.transform, typeof(UIPanel), typeof(UIScrollView));
		// The grid object carries both UIGrid and UIMCS_StageSelectGrid, and its cells come from
		// the stage cell factory.
		sc.grid = Host.Make("grid", scroll.transform, typeof(UIGrid), typeof(UIMCS_StageSelectGrid)).GetComponent<UIMCS_StageSelectGrid>();
		sc.grid.cellPrefab = Host.LoadPrefab("stage cell");
		sc.detailInfo = Host.Make("detail", stages.transform, typeof(OS_UIStageSelectDetailInfo)).GetComponent<OS_UIStageSelectDetailInfo>();
		sc.detailInfo.lblStageName = Label("lblStageName", sc.detailInfo.transform, "");
		sc.detailInfo.lblDescription = Label("lblDescription", sc.detailInfo.transform, "");
		sc.detailInfo.lblUnlockLevel = Label("lblUnlockLevel", sc.detailInfo.transform, "");
		sc.detailInfo.stars = new GameObject[3];
		// Three stars, star1 to star3, each drawn with star_on.
		for (int i = 0; i < 3; i++)
			sc.detailInfo.stars[i] = Sprite("star" + (i + 1), sc.detailInfo.transform, "star_on").gameObject;
		sc.blockLockPanel = Label("blockLockPanel", stages.transform, "Area locked").gameObject;
		sc.pnlUnlockedOnly = Host.Make("pnlUnlockedOnly", stages.transform);
		sc.pnlLockedOnly = Label("pnlLockedOnly", stages.transform, "Locked").gameObject;
		// Start sits inside pnlUnlockedOnly, and Unity deactivates children with their parent, so
		// Start is hidden whenever that panel is.
		sc.btnStart = Button("btnStart", sc.pnlUnlockedOnly.transform, stages.gameObject, "onGameStart", "Start");
		// Start and Ranking both target the stage panel, where BRANELORStageSelectPanelController
		// sits.
		Button("btnStageRanking", stages.transform, stages.gameObject, "onClickRanking", "Ranking");
		// Before a battle: the friend whose commander comes to help, and the button that opens the friend list.
		OS_UI_PanelFriendHelp help = Host.Make("panel friend help select", stages.transform, typeof(OS_UI_PanelFriendHelp)).GetComponent<OS_UI_PanelFriendHelp>();
		help.pnlSelected = Host.Make("pnlSelected", help.transform);
		help.lblName = Label("lblName", help.pnlSelected.transform, "");
		// The chosen helper's name and commander icon sit together under pnlSelected.
		help.commanderIcon = Host.Make("commanderIcon", help.pnlSelected.transform, typeof(OS_UICommanderIcon)).GetComponent<OS_UICommanderIcon>();
		Button("btnFriendHelp", help.transform, help.gameObject, "onClickSpawnFriend", "Friend help");

		UIPanel shop = Panel("panel item shop", root.transform);
		// Two stock items, item_thunder_strike and item_tipsy_amplifier, handled by
		// OnSelect_item_001 and OnSelect_item_002.
		ShopCells(shop.gameObject.AddComponent<BRANELORItemShopPanelController>(), "item", "thunder_strike", "tipsy_amplifier");
		// The boosts: a checkbox each, whose message tells the shop its new state.
		string[] boosts = { "lucky_godness", "strong_body", "long_item", "high_exp", "strong_bullet", "1Km", "2Km" };
		EquipTag.ITEM_TAG[] tags = { EquipTag.ITEM_TAG.lucky_godness, EquipTag.ITEM_TAG.strong_body, EquipTag.ITEM_TAG.long_item,
			EquipTag.ITEM_TAG.high_exp, EquipTag.ITEM_TAG.strong_bullet, EquipTag.ITEM_TAG.sonicrush_1km, EquipTag.ITEM_TAG.sonicrush_2km };
		for (int i = 0; i < boosts.Length; i++)
		{
			// The object name and the label key use the tag's enum name, for example
			// equip_sonicrush_1km and ITEM_TITLE_sonicrush_1km.
			GameObject box = Host.Make("equip_" + tags[i], shop.transform, typeof(BoxCollider), typeof(UICheckbox), typeof(ShopItemPanelCheckBox));
			UICheckbox check = box.GetComponent<UICheckbox>();
			box.GetComponent<ShopItemPanelCheckBox>().checkbox = check;
			box.GetComponent<ShopItemPanelCheckBox>().itemId = tags[i];
			check.activeSprite = Sprite("checkmark", box.transform, "checkmark");
			Label("Label", box.transform, TextManager.GetText("ITEM_TITLE_" + tags[i]));
			// The two distance boosts take no underscore: 1Km gives onBuy1Km, while lucky_godness
			// gives onBuy_lucky_godness.
			string message = boosts[i].EndsWith("Km") ? "onBuy" + boosts[i] : "onBuy_" + boosts[i];
			// The checkbox sends its named message to the shop panel object, where
			// BRANELORItemShopPanelController sits.
			check.eventReceiver = shop.gameObject;
			check.functionName = message;
		}
		return root;
	}

	// A shop's cells, the stock items or the skills: a cell each (a tap shows it in the detail box), and the
	// detail box with its buy button.
	static void ShopCells(BRANELORItemShopPanelController ic, string kind, params string[] ids)
	{
		// Handler names are numbered by position in ids, so the first id calls OnSelect_kind_001
		// and the third calls OnSelect_kind_003. Reordering ids changes which handler each cell
		// calls.
		for (int i = 0; i < ids.Length; i++)
		{
			GameObject cell = Host.Make(kind + "_" + ids[i], ic.transform, typeof(BoxCollider), typeof(UIButton), typeof(UIMCS_CellShopItem));
			cell.GetComponent<UIButton>().onClick.Add(new EventDelegate(ic, "OnSelect_" + kind + "_00" + (i + 1)));
			// The icon's sprite name is the cell's name, for example skill_war_chest.
			Sprite("icon", cell.transform, kind + "_" + ids[i]);
			cell.GetComponent<UIMCS_CellShopItem>().spriteSelected = Sprite("spriteSelected", cell.transform, "cell_selected");
			// Every cell's selection mark starts hidden.
			Host.SetInactive(cell.GetComponent<UIMCS_CellShopItem>().spriteSelected.gameObject);
		}
		ic.detailPanel = Host.Make("detailPanel", ic.transform, typeof(UIMCS_ItemShopDetailPanel)).GetComponent<UIMCS_ItemShopDetailPanel>();
		// Only the kind skill gives the skills type; any other kind, item here, gives items.
		ic.detailPanel.ItemType = kind == "skill" ? UIMCS_CellShopItem.SHOP_ITEM_TYPE.skills : UIMCS_CellShopItem.SHOP_ITEM_TYPE.items;
		ic.detailPanel.lblName = Label("lblName", ic.detailPanel.transform, "");
		ic.detailPanel.lblDescription = Label("lblDescription", ic.detailPanel.transform, "");
		ic.detailPanel.lblPrice = Label("lblPrice", ic.detailPanel.transform, "");
		ic.detailPanel.lblCount = Label("lblCount", ic.detailPanel.transform, "");
		ic.detailPanel.priceTypeIcons = new UISprite[] { Sprite("coins", ic.detailPanel.transform, "icon_coin"), Sprite("bills", ic.detailPanel.transform, "icon_bill") };
		// Buy targets the controller's own object with onClickBuyItem.
		Button("btnBuyItem", ic.detailPanel.transform, ic.gameObject, "onClickBuyItem", "Buy");
	}

	// The skill shop that the lobby's Skill shop opens: the level's skills in cells, and their detail box.
	static GameObject SkillShop()
	{
		GameObject root = MessageBox("panel upgrade shop", null, "Skill upgrades", "", null, "Close", typeof(UIMCSMessageBox), typeof(BRANELORItemShopPanelController));
		// Three skills, field_training, sharp_shooting and war_chest, handled by
		// OnSelect_skill_001 to OnSelect_skill_003.
		ShopCells(root.GetComponent<BRANELORItemShopPanelController>(), "skill", "field_training", "sharp_shooting", "war_chest");
		return root;
	}

	// The friend list to pick a helper from: a row per friend with its commander and the pick checkbox.
	static GameObject FriendHelpBox()
	{
		// The key friend help matches the RegisterList call in AddLobbyShops. The empty-state
		// panel is pnlNoRecord, captioned No friends.
		return ListBox("panel friend help", "Friend help", null, typeof(FriendHelpPanelController), typeof(UIMCSScrollPanelFriendHelp), "friend help", "pnlNoRecord", "No friends");
	}

	static void FriendHelpCell(GameObject cell)
	{
		Cell_FriendHelp c = cell.GetComponent<Cell_FriendHelp>();
		// panelContents and panelMessageOnOnly carry UIDragScrollView, so in NGUI a drag that
		// starts on them scrolls the list.
		c.panelContents = Host.Make("panelContents", cell.transform, typeof(UIDragScrollView)).GetComponent<UIDragScrollView>();
		c.lblName = Label("lblName", c.panelContents.transform, "");
		c.lbl_level = Label("lbl_level", c.panelContents.transform, "");
		c.commanderIcon = Host.Make("commanderIcon", c.panelContents.transform, typeof(OS_UICommanderIcon)).GetComponent<OS_UICommanderIcon>();
		c.lblNextTime = Label("lblNextTime", c.panelContents.transform, "");
		c.panelMessageOnOnly = Host.Make("panelMessageOnOnly", c.panelContents.transform, typeof(UIDragScrollView)).GetComponent<UIDragScrollView>();
		// The pick is the checkbox's change (onClickSendTicket reads UIToggle.current).
		c.cbSend = Host.Make("cbSend", c.panelMessageOnOnly.transform, typeof(BoxCollider), typeof(UIToggle)).GetComponent<UIToggle>();
		// The toggle's change calls onClickSendTicket on the cell itself.
		c.cbSend.onChange.Add(new EventDelegate(c, "onClickSendTicket"));
		// specialCell is left unset when the cell is built.
		Host.LeaveUnset(c, "specialCell");
	}

	static GameObject StageCell()
	{
		GameObject go = Host.Make("stage cell", typeof(BoxCollider), typeof(UIMCS_CellStageSelect));
		UIMCS_CellStageSelect cell = go.GetComponent<UIMCS_CellStageSelect>();
		cell.lblStageNo = Label("lblStageNo", go.transform, "");
		// Each stage cell keeps its locked and selected sprites as separate objects.
		cell.uiLocked = Sprite("uiLocked", go.transform, "stage_locked").gameObject;
		cell.uiSelected = Sprite("uiSelected", go.transform, "stage_selected").gameObject;
		return go;
	}
}
