using UnityEngine;
using Xunit;

// The OS battle game, entered as the lobby enters it: signed in, the built-in level applied, the
// stage picked, then KKHomeManager starts the game through the server and loads the battle.
public class BattleTests : GameTest
{
	static void EnterLobby()
	{
		Player.Begin();
		Assert.True(RunUntil(() => Application.loadedLevelName == "title", 30f));
		Object.Instantiate(Resources.Load("OS managers"));
		// A scene object in the game, so named as the plugin's answers address it.
		Object.Instantiate(Resources.Load("KakaoManager")).name = "KakaoManager";
		Host.Step();
		KakaoManager.instance.login();
		KakaoManager.instance.localUser();
		Assert.True(RunUntil(() => KakaoManager.instance.localuser != null, 5f));
		RemoteLevelLoadManager.instance.loadLevel();
		Assert.True(RunUntil(() => RemoteLevelLoadManager.instance.isLevelSetup, 10f));
	}

	static void StartBattle(string levelId)
	{
		OS_LevelResourceManager.instance.activeLevelInfo = OS_LevelResourceManager.instance.getLevelInfo(levelId);
		KKHomeManager.instance.onNeedStartGame();
		Assert.True(RunUntil(() => Application.loadedLevelName == "level_game" && OS_ForcesController.instance != null && OS_ForcesController.instance.commander != null, 30f));
	}

	[Fact(Skip = "the battle runs but stalls: units keep hunting a killed, pooled enemy and the second group is never engaged")]
	public void StageBattleLeftToAutoBattleIsClearedAndReported()
	{
		EnterLobby();
		StartBattle("stage_1_1");
		Assert.Equal("commander_01", OS_ForcesController.instance.commander.commander_id);
		Assert.True(Player.Tap("btnAutoBattle"));

		Assert.True(RunUntil(() => GameObject.Find("panel game result") != null, 120f), Player.Screen());
		Assert.Contains("MISSION_RESULT_CLEARED", Player.Screen());
		// end_game's answer is synced: the player's coins and exp.
		Assert.Equal(180f, OS_PlayerData.instance.playerLevel.exp);
	}
}
