using UnityEngine;
using Xunit;

// Survival, run and tutorial, entered as the program enters them.
public class BattleModesTests : GameTest
{
	static void ReachLobby()
	{
		Player.Begin();
		Assert.True(RunUntil(() => Application.loadedLevelName == "title", 30f));
		LoadSceneManager.LoadLevel("home");
		Assert.True(RunUntil(() => RemoteLevelLoadManager.instance != null && RemoteLevelLoadManager.instance.isLevelSetup, 20f), Player.Screen());
	}

	static void AutoBattleUntil(string panel)
	{
		Assert.True(RunUntil(() => OS_ForcesController.instance != null && OS_ForcesController.instance.commander != null, 30f), Player.Screen());
		Assert.True(Player.Tap("btnAutoBattle"));
		Assert.True(RunUntil(() => Player.Screen().Contains("[" + panel), 300f), Player.Screen());
		Host.Run(3f);
	}

	[Fact]
	public void SurvivalFromTheLobbyPanelCountsKillsUntilTheCommanderFalls()
	{
		ReachLobby();
		Assert.True(Player.Tap("btnSurvival"));
		Host.Run(1f);
		BRANELORSurvivalBattlePanelController.instance.onGameStart();
		Assert.True(RunUntil(() => Application.loadedLevelName == "level_game", 30f));
		Assert.NotNull(OS_SurvivalController.instance);
		AutoBattleUntil("panel game survival result");
		Assert.True(OS_SurvivalController.instance.killCnt > 0);
		System.Console.WriteLine(Player.Screen());
	}

	[Fact]
	public void RunFromTheLobbyPanelGoesUntilTheCommanderFalls()
	{
		ReachLobby();
		Assert.True(Player.Tap("btnRun"));
		Host.Run(1f);
		BRANELORRunBattlePanelController.instance.onGameStart();
		Assert.True(RunUntil(() => Application.loadedLevelName == "level_game_run", 30f));
		Assert.True(RunUntil(() => OS_ForcesController.instance != null && OS_ForcesController.instance.commander != null, 30f), Player.Screen());
		Assert.True(Player.Tap("btnAutoBattle"));
		for (int i = 0; i < 8; i++) { Host.Run(2f); var c = OS_ForcesController.instance.commander; System.Console.WriteLine("DBG " + (c == null ? "none" : c.transform.position + " " + c.control_mode + " " + c.life) + " cam " + OS_GameCameraController.instance.transform.position + " chunks " + OS_RunController.instance.chunks.Count + " enemies " + OS_ForcesController.instance.enemiesCount() + " allies " + OS_ForcesController.instance.alliesCount() + " lvl " + (OS_Level.instance ? OS_Level.instance.name : "-") + " hunt " + (c == null ? "" : c.fsm.HuntingTarget + " coll " + c.fsm.collectingTarget + " d " + (c.fsm.HuntingTarget == null ? 0 : (c.fsm.HuntingTarget.position - c.transform.position).magnitude) + " spd " + c.navAgent.currentSpeed + " tp " + c.TargetPosition + " fsmstate " + c.fsm.state)); }
		AutoBattleUntil("panel game run result");
		Assert.True(OS_RunController.instance.getDistance() > 0f);
		Assert.True(OS_RunController.instance.chunks.Count > 1);
		System.Console.WriteLine(Player.Screen());
	}
}
