using UnityEngine;
using Xunit;

// The lobby's stage select with its item shop, the unit and player prop windows, and the shops.
public class LobbyShopTests : GameTest
{
	internal static bool Shows(string text)
	{
		return Player.Screen().Contains(text);
	}

	// Home, signed in, the welcome notice and the daily stamp closed.
	internal static void ReachLobby()
	{
		Player.Begin();
		Assert.True(RunUntil(() => Application.loadedLevelName == "title", 30f));
		LoadSceneManager.LoadLevel("home");
		Assert.True(RunUntil(() => Shows("[panel text notice"), 30f), Player.Screen());
		Player.Tap("btnNegative");
		Assert.True(RunUntil(() => Shows("[panel daily stamp"), 5f), Player.Screen());
		Player.Tap("btnPositive");
		Host.Run(2f);
	}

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
		Assert.Contains("STAGE_NAME_stage_1_1", Player.Screen());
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
	public void TheUnitWindowBuysAnUpgradeThatCanBeFinishedNow()
	{
		OpenUnits();
		Assert.Contains("\"Marine\"", Player.Screen());
		Player.Tap("btnBuy_upgrade_attack_power");
		Assert.True(RunUntil(() => Shows("(btnComplete_upgrade_attack_power)"), 5f), Player.Screen());
		Assert.True(OS_PlayerData.instance.getUnit("marine").counter_attack_power.isUpgradeInProgress());
		Assert.Equal(400, KKHomeManager.instance.getCoinsInPossesion());
	}

	// Short of coins, the upgrade is not asked for: the player is asked to buy coins instead.
	[Fact]
	public void AnUpgradeBeyondTheBudgetOffersTheCoinShop()
	{
		OpenUnits();
		KKHomeManager.instance.setCoinsInPosession(50);
		Player.Tap("btnBuy_upgrade_attack_power");
		Assert.True(RunUntil(() => Shows("You need more coins. Buy some now?"), 5f), Player.Screen());
		Assert.False(OS_PlayerData.instance.getUnit("marine").counter_attack_power.isUpgradeInProgress());
	}
}
