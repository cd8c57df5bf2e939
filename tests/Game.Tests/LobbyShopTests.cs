using UnityEngine;
using Xunit;

// The lobby's stage select with its item shop, the unit and player prop windows, and the shops.
public class LobbyShopTests : GameTest
{
	static void OpenStageSelect()
	{
		ReachLobby();
		Assert.True(Player.Tap("btnGameReady"));
		Assert.True(RunUntil(() => Shows("[panel battle area select"), 5f), Player.Screen());
		Host.Run(2f);
	}

	static bool Equipped(EquipTag.ITEM_TAG tag)
	{
		return GameProgressManager.GetInstance().isItemEquipped(tag);
	}

	[Fact]
	public void TheStageSelectEquipsABoostAndStartsTheBattle()
	{
		OpenStageSelect();
		// The last open stage comes picked; the first is picked from the grid.
		Assert.Contains("\"Stage 1-2\"", Player.Screen());
		Assert.True(Player.Tap("cell_00"));
		Assert.Contains("\"Stage 1-1\"", Player.Screen());
		Player.Tap("equip_strong_body");
		Assert.True(RunUntil(() => Equipped(EquipTag.ITEM_TAG.strong_body), 5f));
		// The first equip tells how boosts work, once.
		Assert.True(RunUntil(() => Shows("Equipped items are used up"), 5f), Player.Screen());
		Player.Tap("btnPositive");
		Player.Tap("btnStart");
		Assert.True(RunUntil(() => Application.loadedLevelName == "level_game", 20f), Player.Screen());
		Assert.Equal("stage_1_1", OS_LevelResourceManager.instance.activeLevelInfo.Level_id);
	}

	// The rush boosts exclude each other; a sixth boost is refused.
	[Fact]
	public void RushBoostsExcludeEachOtherAndAtMostFiveAreEquipped()
	{
		OpenStageSelect();
		Player.Tap("equip_sonicrush_1km");
		Assert.True(RunUntil(() => Equipped(EquipTag.ITEM_TAG.sonicrush_1km), 5f));
		Player.Tap("btnPositive");
		Player.Tap("equip_sonicrush_2km");
		Assert.True(RunUntil(() => Equipped(EquipTag.ITEM_TAG.sonicrush_2km) && !Equipped(EquipTag.ITEM_TAG.sonicrush_1km), 5f));

		foreach (string b in new string[] { "strong_body", "long_item", "high_exp", "strong_bullet" })
		{
			Player.Tap("equip_" + b);
			Host.Run(1f);
		}
		Player.Tap("equip_lucky_godness");
		Assert.True(RunUntil(() => Shows("Lucky Goddess cannot be equipped"), 5f), Player.Screen());
		Assert.False(Equipped(EquipTag.ITEM_TAG.lucky_godness));
	}

	static void OpenUnits()
	{
		ReachLobby();
		Assert.True(Player.Tap("btnUnits"));
		Assert.True(RunUntil(() => Shows("\"10:00\""), 5f), Player.Screen());
	}

	[Fact]
	public void TheUnitWindowBuysAnUpgradeAndFinishesItNow()
	{
		OpenUnits();
		Assert.Contains("\"Marine\"", Player.Screen());
		Player.Tap("btnBuy_upgrade_attack_power");
		Assert.True(RunUntil(() => Shows("(btnComplete_upgrade_attack_power)"), 5f), Player.Screen());
		Assert.True(OS_PlayerData.instance.getUnit("marine").counter_attack_power.isUpgradeInProgress());
		Assert.Equal(400, KKHomeManager.instance.getCoinsInPossesion());
		Player.Tap("btnComplete_upgrade_attack_power");
		Assert.True(RunUntil(() => Shows("(btnBuy_upgrade_attack_power)"), 5f), Player.Screen());
		Assert.Equal(1f, OS_PlayerData.instance.getUnit("marine").aAttackPowerEffective);
		Assert.Equal(8, KKHomeManager.instance.getBillsInPossesion());
		Assert.Contains("\"+2\"", Player.Screen());
	}

	// A unit the player has none of offers its first unit; hiring it turns the page to the upgrades.
	[Fact]
	public void AUnitWithoutStockIsHiredFirst()
	{
		OpenUnits();
		System.Collections.Hashtable login = (System.Collections.Hashtable)DorroRix.MiniJSON.jsonDecode(
			System.IO.File.ReadAllText(System.IO.Path.Combine(GameServer.Server.DefaultWww, "login.php.json")));
		((System.Collections.ArrayList)((System.Collections.Hashtable)login["inventories"])["units"]).RemoveAt(1);
		GameProgressManager.GetInstance().syncResult(login);
		foreach (BRANELORUnitPropWindowCell c in Object.FindObjectsOfType<BRANELORUnitPropWindowCell>())
			if (c.db.unit_id == "bulldog")
				c.OnCellSelected();
		Assert.True(RunUntil(() => Shows("\"Hire the first Bulldog\""), 5f), Player.Screen());
		Player.Tap("btnBuy");
		Assert.True(RunUntil(() => Shows("(btnBuy_upgrade_attack_power)") && !Shows("Hire the first"), 5f), Player.Screen());
		Assert.Equal(3f, OS_PlayerData.instance.getUnit("bulldog").UnitCountEffective);
	}

	// Every ally unit the window lists can be picked and shows its price rows.
	[Fact]
	public void EveryListedUnitShowsItsPriceRows()
	{
		OpenUnits();
		BRANELORUnitPropWindowCell[] cells = Object.FindObjectsOfType<BRANELORUnitPropWindowCell>();
		Assert.Equal(5, cells.Length);
		foreach (BRANELORUnitPropWindowCell c in cells)
		{
			c.OnCellSelected();
			Assert.True(RunUntil(() => Shows("\"Hire the first " + c.db.unit_name + "\"") || Shows("(btnBuy_upgrade_attack_power)"), 5f), c.db.unit_id + "\n" + Player.Screen());
		}
	}

	// Short of coins, the upgrade is not asked for: the player is asked to buy coins instead, and Yes
	// opens the coin shop, whose pack is exchanged for gold bars.
	[Fact]
	public void AnUpgradeBeyondTheBudgetOffersTheCoinShopWherePacksCostGoldBars()
	{
		OpenUnits();
		KKHomeManager.instance.setCoinsInPosession(50);
		Player.Tap("btnBuy_upgrade_attack_power");
		Assert.True(RunUntil(() => Shows("You need more coins. Buy some now?"), 5f), Player.Screen());
		Assert.False(OS_PlayerData.instance.getUnit("marine").counter_attack_power.isUpgradeInProgress());
		Player.Tap("btnPositive");
		Assert.True(RunUntil(() => Shows("(btnBuyCoin02)"), 5f), Player.Screen());
		Player.Tap("btnBuyCoin02");
		Assert.True(RunUntil(() => Shows("\"You got 300 coins.\""), 5f), Player.Screen());
		Assert.Equal(800, KKHomeManager.instance.getCoinsInPossesion());
		Assert.Equal(7, KKHomeManager.instance.getBillsInPossesion());
	}

	// A stock item picked in the item shop is bought with coins: the lobby shows the coins less its price.
	[Fact]
	public void AnItemBoughtInTheItemShopCostsItsPrice()
	{
		OpenStageSelect();
		Player.Tap("item_thunder_strike");
		Assert.True(RunUntil(() => Shows("\"Calls down a strike on the enemies in battle.\""), 5f), Player.Screen());
		Player.Tap("btnBuyItem");
		Assert.True(RunUntil(() => Shows("\"You bought Thunder strike.\""), 5f), Player.Screen());
		Assert.Equal(400, KKHomeManager.instance.getCoinsInPossesion());
		Assert.Contains("<icon_coin>\n  \"400\"", Player.Screen());
	}

	// The lobby's skill shop opens on its first skill, with its level and its next level's price, and Buy
	// upgrades it for that price; a gold-bar skill beyond the gold bars held offers the gold bar shop instead.
	[Fact]
	public void TheSkillShopUpgradesASkillAtItsNextLevelsPrice()
	{
		ReachLobby();
		Player.Tap("btnSkillShop");
		Assert.True(RunUntil(() => Shows("\"Field training\""), 5f), Player.Screen());
		Assert.Contains("\"100\"\n  \"Lv.0\"", Player.Screen());
		Player.Tap("btnBuyItem");
		Assert.True(RunUntil(() => Shows("\"Field training has been upgraded.\""), 5f), Player.Screen());
		Assert.Equal(400, KKHomeManager.instance.getCoinsInPossesion());
		Assert.Contains("\"200\"\n  \"Lv.1\"", Player.Screen());
		Player.Tap("skill_war_chest");
		Player.Tap("btnBuyItem");
		Assert.True(RunUntil(() => Shows("\"Not enough gold\""), 5f), Player.Screen());
		Player.Tap("btnPositive");
		Assert.True(RunUntil(() => Shows("[panel shop goldbar"), 5f), Player.Screen());
		Assert.Equal(10, KKHomeManager.instance.getBillsInPossesion());
	}

	// The server picks the prize: the wheels land on it, the win shows its message, the money syncs
	// and the free spin recharges, so the paid spin is offered next.
	[Fact]
	public void TheFreeSpinShowsTheServersPrizeAndRecharges()
	{
		ReachLobby();
		Player.Tap("btnPointBox");
		Assert.True(RunUntil(() => Shows("(btnPickFree)"), 5f), Player.Screen());
		Player.Tap("btnPickFree");
		Assert.True(RunUntil(() => Shows("\"You won 100 coins!\""), 10f), Player.Screen());
		Assert.Contains("\"Coin pouch\"", Player.Screen());
		Assert.Equal(600, KKHomeManager.instance.getCoinsInPossesion());
		Assert.True(Shows("(btnPickCharge)") && !Shows("(btnPickFree)"), Player.Screen());
	}

	// A paid spin whose request fails (no server) takes no coins.
	[Fact]
	public void APaidSpinThatFailsTakesNoCoins()
	{
		ReachLobby();
		int coins = KKHomeManager.instance.getCoinsInPossesion();
		GameStatManager.syncSpinChargeNextTime(new System.Collections.Hashtable { { "spin_charge_after", "3600" } });
		Player.Tap("btnPointBox");
		Host.Run(1f);
		Assert.True(Shows("(btnPickCharge)") && !Shows("(btnPickFree)"), Player.Screen());
		StopServer();
		Player.Tap("btnPickCharge");
		Assert.True(RunUntil(() => Shows(TextManager.GetText("NO_INTERNET_BODY")), 30f), Player.Screen());
		StartServer();
		Assert.Equal(coins, KKHomeManager.instance.getCoinsInPossesion());
	}

	// The instructor shop of the lobby hires the next instructor at its price and closes; opened
	// again, it has no more to hire.
	[Fact]
	public void TheInstructorShopHiresAnInstructor()
	{
		ReachLobby();
		Player.Tap("btnInstructorShop");
		Assert.True(RunUntil(() => Shows("(btnBuyInstructor)"), 5f), Player.Screen());
		Player.Tap("btnBuyInstructor");
		Assert.True(RunUntil(() => Shows("A new instructor has joined."), 5f), Player.Screen());
		Assert.Equal(2f, OS_InstructorManager.instance.maxCount);
		Host.Run(3f);
		Assert.False(Shows("[panel shop instructor"), Player.Screen());
		Player.Tap("btnInstructorShop");
		Host.Run(1f);
		Assert.True(Shows("\"All instructors hired\"") && !Shows("(btnBuyInstructor)"), Player.Screen());
	}

	[Fact]
	public void TheCouponShopBuysACommanderCoupon()
	{
		ReachLobby();
		KKHomeManager.instance.setBillsInPossesion(50);
		Player.Tap("btnCouponShop");
		Assert.True(RunUntil(() => Shows("(btnBuyCoupon)"), 5f), Player.Screen());
		Player.Tap("btnBuyCoupon");
		Assert.True(RunUntil(() => Shows("You got a commander coupon."), 5f), Player.Screen());
		Assert.Equal(1, KKHomeManager.instance.CommanderCouponCnt);
	}

	// Short of gold bars for a coupon, Yes opens the gold bar shop with the level's packs; a pack goes to
	// the billing service, which answers unpaid: the purchase-failed box, and the gold bars as they were.
	[Fact]
	public void ShortOfGoldBarsTheGoldBarShopOpensAndAPackIsAnsweredUnpaid()
	{
		ReachLobby();
		Player.Tap("btnCouponShop");
		Assert.True(RunUntil(() => Shows("(btnBuyCoupon)"), 5f), Player.Screen());
		Player.Tap("btnBuyCoupon");
		Assert.True(RunUntil(() => Shows("You need more gold bars. Buy some now?"), 5f), Player.Screen());
		Player.Tap("btnPositive");
		Assert.True(RunUntil(() => Shows("\"$1.99\""), 5f), Player.Screen());
		Assert.Contains("<goldbar_02>", Player.Screen());
		Player.Tap("btnBuyGoldbar2");
		Assert.True(RunUntil(() => Shows("\"Purchase failed\""), 5f), Player.Screen());
		Assert.Equal(10, KKHomeManager.instance.getBillsInPossesion());
	}

	// The timed offer closes itself when its time is up, but stays while a purchase runs.
	[Fact]
	public void TheTimedOfferClosesOnItsOwnUnlessBuying()
	{
		ReachLobby();
		Player.Tap("btnGoldbarOffer");
		Assert.True(RunUntil(() => Shows("\"Gold rush\""), 5f), Player.Screen());
		Assert.True(RunUntil(() => !Shows("Gold rush"), 12f), Player.Screen());
		Player.Tap("btnGoldbarOffer");
		Assert.True(RunUntil(() => Shows("\"Gold rush\""), 5f), Player.Screen());
		Player.Tap("btnBuyExtra");
		Assert.True(RunUntil(() => Shows("\"Purchase failed\""), 5f), Player.Screen());
		Host.Run(12f);
		Assert.Contains("\"Gold rush\"", Player.Screen());
	}

	[Fact]
	public void TheSpaceWheelDecidesTheBonusMode()
	{
		ReachLobby();
		GameProgressManager.GetInstance().shouldEnterSpaceMode = false;
		Player.Tap("btnSpaceSpin");
		Assert.True(RunUntil(() => Shows("\"Success!\""), 10f), Player.Screen());
		Assert.True(GameProgressManager.GetInstance().shouldEnterSpaceMode);
		Assert.True(RunUntil(() => !Shows("[panel space spin"), 5f), Player.Screen());
	}
}
