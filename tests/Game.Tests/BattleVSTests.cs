using UnityEngine;
using Xunit;

// VS, entered as the lobby enters it: home signs in, the VS panel opens, a team is made (and uploaded
// on start), a paid search finds the rival, the battle loads behind the VS cut-in and is fought out.
public class BattleVSTests : GameTest
{
	static void OpenVSPanel()
	{
		Player.Begin();
		Assert.True(RunUntil(() => Application.loadedLevelName == "title", 30f));
		LoadSceneManager.LoadLevel("home");
		Assert.True(RunUntil(() => RemoteLevelLoadManager.instance != null && RemoteLevelLoadManager.instance.isLevelSetup, 20f), Player.Screen());
		Host.Run(2f);
		Assert.True(Player.Tap("btnPvpRanking"));
		Assert.True(RunUntil(() => Shows("[panel 1v1 ranking"), 10f), Player.Screen());
		Assert.True(Player.Tap("btnGameStart"));
		Assert.True(RunUntil(() => Shows("[panel vs battle"), 10f), Player.Screen());
		Host.Run(1f);
	}

	[Fact]
	public void AVSTeamFindsItsRivalAndWinsTheBattle()
	{
		OpenVSPanel();
		Player.Tap("cell_01_commander_commander_01");
		Host.Run(1f);
		Player.Tap("cell_02_unit_marine");
		Host.Run(1f);
		// The team's marine slot comes first on screen; the unit list's marine second.
		Player.Tap("cell_02_unit_marine", 2);
		Host.Run(1f);
		Assert.Equal("{\"commanders\":[{\"commander_id\":\"commander_01\",\"exp\":0,\"special_level\":1,\"leader\":false}],\"units\":[{\"unit_id\":\"marine\",\"count\":2,"
			+ "\"level\":{\"aAttackPowerLevel\":0,\"aMovingSpeedLevel\":0,\"aDeffenseLevel\":0,\"aAttackRangeLevel\":0,\"aFireSpeedLevel\":0}}]}", OS_TeamManager.instance.my_team.ToString());

		Player.Tap("btnPeek");
		Assert.True(RunUntil(() => Shows("\"Friend One\""), 10f), Player.Screen());
		Assert.Contains("\"9 wins / 12 battles\"", Player.Screen());
		Assert.Equal(450, KKHomeManager.instance.getCoinsInPossesion());

		Player.Tap("btnPositive");
		Assert.True(RunUntil(() => Application.loadedLevelName == "level_game" && OS_ForcesController.instance != null && OS_ForcesController.instance.commander != null, 30f), Player.Screen());
		Assert.False(OS_TeamManager.instance.needSave);
		Host.Run(2f);
		Assert.Equal(3, OS_GameController.instance.challenger.unit_total);
		// The VS stage has no enemies of its own: the rival's three are all.
		Assert.Equal(3, OS_GameController.instance.challengee.unit_total);
		Assert.True(Player.Tap("btnAutoBattle"));
		Assert.True(RunUntil(() => Shows("[panel game vs result"), 180f), Player.Screen());
		Host.Run(3f);
		Assert.Contains("\"VICTORY\"", Player.Screen());
		Assert.Contains("\"Perfect victory\"", Player.Screen());
		// end_vs_game's answer is synced.
		Assert.Equal(750, KKHomeManager.instance.getCoinsInPossesion());
	}

	// A paid search the budget can't pay asks no server: it offers the shop instead.
	[Fact]
	public void ASearchBeyondTheBudgetOffersTheShop()
	{
		OpenVSPanel();
		KKHomeManager.instance.setCoinsInPosession(40);
		Player.Tap("btnPeek");
		Assert.True(RunUntil(() => Shows("You need more coins. Buy some now?"), 10f), Player.Screen());
		Assert.False(OS_VSOpponentPanel.FindObjectOfType<OS_VSOpponentPanel>().isOpponentReady);
		Assert.Equal(40, KKHomeManager.instance.getCoinsInPossesion());
	}
}
