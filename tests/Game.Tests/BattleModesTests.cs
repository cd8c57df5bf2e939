/*
 * Survival and run modes are started from the home lobby the way the lobby panels start them. Each
 * test first calls ReachLobbyLevel, which boots the program, waits for the title, loads home and
 * waits for its level setup. The test then taps the mode's button and calls that mode panel's
 * onGameStart directly. It waits for the game scene to load, and AutoBattleUntil lets auto battle
 * fight until the mode's result panel appears. The asserts then read the mode controller's
 * counters and the result screen.
 */
using UnityEngine;
using Xunit;

// Survival and run, entered from the lobby's panels as the program enters them.
public class BattleModesTests : GameTest
{
	/// <summary>
	/// Stops once the remote level setup is done, without closing the notice and daily-stamp popups
	/// that GameTest.ReachLobby closes.
	/// </summary>
	static void ReachLobbyLevel()
	{
		Player.Begin();
		Assert.True(RunUntil(() => Application.loadedLevelName == "title", 30f));
		LoadSceneManager.LoadLevel("home");
		Assert.True(RunUntil(() => RemoteLevelLoadManager.instance != null && RemoteLevelLoadManager.instance.isLevelSetup, 20f), Player.Screen());
	}

	/// <summary>
	/// The panel name is matched with a leading "[" and no closing bracket, so any panel whose name
	/// starts with it counts. The 600 s limit is real time, because RunUntil checks
	/// realtimeSinceStartup.
	/// </summary>
	static void AutoBattleUntil(string panel)
	{
		Assert.True(RunUntil(() => OS_ForcesController.instance != null && OS_ForcesController.instance.commander != null, 30f), Player.Screen());
		Assert.True(Player.Tap("btnAutoBattle"));
		Assert.True(RunUntil(() => Player.Screen().Contains("[" + panel), 600f), Player.Screen());
		Host.Run(3f);
	}

	[Fact]
	public void SurvivalFromTheLobbyPanelCountsKillsUntilTheCommanderFalls()
	{
		ReachLobbyLevel();
		Assert.True(Player.Tap("btnSurvival"));
		Host.Run(1f);
		// The one-second run after the tap gives the panel that the tap opens time to exist before
		// its static instance is used.
		BRANELORSurvivalBattlePanelController.instance.onGameStart();
		Assert.True(RunUntil(() => Application.loadedLevelName == "level_game", 30f));
		Assert.NotNull(OS_SurvivalController.instance);
		AutoBattleUntil("panel game survival result");
		Assert.True(OS_SurvivalController.instance.killCnt > 0);
		// A null commander at the result shows that the mode ended because the commander fell.
		Assert.Null(OS_ForcesController.instance.commander);
	}

	[Fact]
	public void RunLedByATouchFromTheLobbyPanelGoesUntilTheCommanderFalls()
	{
		ReachLobbyLevel();
		Assert.True(Player.Tap("btnRun"));
		Host.Run(1f);
		BRANELORRunBattlePanelController.instance.onGameStart();
		Assert.True(RunUntil(() => Application.loadedLevelName == "level_game_run" && OS_ForcesController.instance != null && OS_ForcesController.instance.commander != null, 30f));
		// Led by a touch at first (the operator's coach closed): the commander stops where enemies close in beside it.
		Assert.True(RunUntil(() => Shows("(btnOperatorNext)"), 5f), Player.Screen());
		Assert.True(Player.Tap("btnOperatorNext"));
		Host.Run(3f);
		Gesture.RaiseTouchDown(new Vector2(640f, 600f));
		Host.Run(3f);
		AutoBattleUntil("panel game run result");
		// More than one chunk means the run went past its first chunk.
		Assert.True(OS_RunController.instance.chunks.Count > 1);
		// The kill count is cast to int and formatted with kScoreFormat before it is compared, so
		// it matches the quoted label text on the result screen.
		Assert.Contains("\"" + ((int)OS_RunController.instance.killCnt).ToString(AppConfig.kScoreFormat) + "kills\"", Player.Screen());
		Assert.Contains("\"" + OS_RunController.instance.getDistance().ToString(AppConfig.kScoreFormat) + "m\"", Player.Screen());
	}
}
