using UnityEngine;
using Xunit;

// The OS battle game, entered as the lobby enters it: home signs in and applies the level, the
// stage select picks a stage and starts the game through the server, and the battle loads.
public class BattleTests : GameTest
{
	internal static void StartBattle(string levelId)
	{
		Player.Begin();
		Assert.True(RunUntil(() => Application.loadedLevelName == "title", 30f));
		LoadSceneManager.LoadLevel("home");
		Assert.True(RunUntil(() => RemoteLevelLoadManager.instance != null && RemoteLevelLoadManager.instance.isLevelSetup, 20f), Player.Screen());
		OS_LevelResourceManager.instance.activeLevelInfo = OS_LevelResourceManager.instance.getLevelInfo(levelId);
		OS_TeamManager.instance.setStartModeStory();
		KKHomeManager.instance.onGameStart();
		Assert.True(RunUntil(() => Application.loadedLevelName == "level_game" && OS_ForcesController.instance != null && OS_ForcesController.instance.commander != null, 30f));
	}

	[Fact]
	public void StageBattleLeftToAutoBattleIsClearedAndReported()
	{
		StartBattle("stage_1_1");
		Assert.Equal("commander_01", OS_ForcesController.instance.commander.commander_id);
		// A second in, the operator's coach suggests survival (the third play, survival not played yet).
		Assert.True(RunUntil(() => Shows("Try survival"), 5f), Player.Screen());
		Assert.True(Player.Tap("btnAutoBattle"));
		// Auto battle summons by the buttons' priorities: bulldogs too, not marines alone.
		Assert.True(RunUntil(() => System.Array.Exists(Object.FindObjectsOfType<OS_Follower>(), f => f.unitType == OS_LifeMover.UNIT_TYPE.bulldog), 60f), Player.Screen());

		// The kills' exp (90 at the start, level 2 from 100) raise the commander a level: the popup shows it.
		Assert.True(RunUntil(() => Player.Screen().Contains("[panel_commander_level_up"), 120f), Player.Screen());
		Assert.Equal("2", Object.FindObjectOfType<OS_UI_LevelUp>().lblLevel.text);
		Assert.True(RunUntil(() => Player.Screen().Contains("[panel game result"), 120f), Player.Screen());
		Host.Run(3f);
		Assert.Contains("\"Mission cleared\"", Player.Screen());
		// end_game's answer is synced: the player's exp.
		Assert.Equal(180f, OS_PlayerData.instance.playerLevel.exp);
		// Score 40 (a marine and a tank) + 5% commander skill + 300 for a rank-3 clear.
		Assert.Contains("\"342\"", Player.Screen());

		// The clear reward is claimed from the server and shown.
		Assert.True(Player.Tap("btnReward"));
		Assert.True(RunUntil(() => Shows("[panel gacha stage clear reward"), 5f), Player.Screen());
		Assert.Equal(760, PlayerPrefs.GetInt("DF_COINS_IN_POSSESION"));
	}

	// A stage cleared after 1.3 times its estimated play time (60 s) still keeps the points of no
	// misses: rank 1, so 40 + 5% + the 100 of a rank-1 clear.
	[Fact]
	public void AStageClearedSlowlyKeepsTheRankOfItsMisses()
	{
		StartBattle("stage_1_1");
		Assert.True(RunUntil(() => Shows("Try survival"), 5f), Player.Screen());
		Assert.True(Player.Tap("btnOperatorNext"));
		Host.Run(80f);
		Assert.True(Player.Tap("btnAutoBattle"));
		Assert.True(RunUntil(() => Player.Screen().Contains("[panel game result"), 240f), Player.Screen());
		Host.Run(3f);
		Assert.Contains("\"Mission cleared\"", Player.Screen());
		Assert.Contains("\"142\"", Player.Screen());
	}

	// A friend picked on the stage select lends a commander: the battle shows the friend who helps.
	[Fact]
	public void AFriendPickedOnTheStageSelectJoinsTheBattle()
	{
		ReachLobby();
		Assert.True(Player.Tap("btnGameReady"));
		Assert.True(RunUntil(() => Shows("[panel battle area select"), 5f), Player.Screen());
		Assert.True(Player.Tap("btnFriendHelp"));
		Assert.True(RunUntil(() => GameObject.Find("cell_00") != null, 10f), Player.Screen());
		Host.Run(1f);
		Assert.True(Player.Tap("cbSend"));
		Assert.True(RunUntil(() => !Shows("[panel friend help"), 5f), Player.Screen());
		Player.Tap("btnStart");
		Assert.True(RunUntil(() => Application.loadedLevelName == "level_game" && OS_ForcesController.instance != null && OS_ForcesController.instance.commander != null, 30f));
		Assert.True(RunUntil(() => Shows("\"Friend One\""), 10f), Player.Screen());
	}

	// A touch on the operator's coach stays on the popup; once it is closed, a touch leads the commander.
	[Fact]
	public void ATouchOnAPopupDoesNotMoveTheCommander()
	{
		StartBattle("stage_1_1");
		Assert.True(RunUntil(() => Shows("Try survival"), 5f), Player.Screen());
		OS_Commander c = OS_ForcesController.instance.commander;
		Vector3 at = c.TargetPosition;
		Gesture.RaiseTouchDown(new Vector2(900f, 600f));
		Host.Run(0.5f);
		Assert.Equal(at, c.TargetPosition);
		Assert.True(Player.Tap("btnOperatorNext"));
		Assert.True(RunUntil(() => !Shows("Try survival"), 5f), Player.Screen());
		Gesture.RaiseTouchDown(new Vector2(900f, 600f));
		Host.Run(0.5f);
		Assert.NotEqual(at, c.TargetPosition);
	}

	// A touch on an enemy shows its name and life in the HUD; the life falls as the commander's shots
	// (8 each) hit it, and the panel hides once it dies.
	[Fact]
	public void ATouchedEnemyShowsItsLifeUntilItDies()
	{
		StartBattle("stage_1_1");
		Assert.True(RunUntil(() => Shows("Try survival"), 5f), Player.Screen());
		Assert.True(Player.Tap("btnOperatorNext"));
		Host.Run(0.5f);
		Gesture.RaiseTouchDown(new Vector2(640f, 600f));
		Camera cam = OS_GameController.instance.gameMainCam;
		OS_Follower enemy = null;
		Assert.True(RunUntil(() => (enemy = System.Array.Find(Object.FindObjectsOfType<OS_Follower>(), f => f.forceSide == OS_LifeMover.FORCE_SIDE.enemy)) != null
			&& cam.WorldToScreenPoint(enemy.transform.position).y < 680f, 10f), Player.Screen());
		Assert.DoesNotContain("[panel enemy stat]", Player.Screen());
		Gesture.RaiseTouchDown(cam.WorldToScreenPoint(enemy.transform.position));
		Host.Step();
		Assert.Contains("\"Enemy Marine\"", Player.Screen());
		Assert.Contains("\"20[FFFF00]/20\"", Player.Screen());
		Assert.True(RunUntil(() => Shows("\"12[FFFF00]/20\""), 5f), Player.Screen());
		Assert.True(RunUntil(() => !Shows("[panel enemy stat]"), 5f), Player.Screen());
		Assert.False(enemy.gameObject.activeInHierarchy);
	}

	// An ally left more than 10 units behind the commander is put back beside him within a second.
	[Fact]
	public void AnAllyFarBehindTheCommanderIsPutBackBesideHim()
	{
		StartBattle("stage_1_1");
		Assert.True(RunUntil(() => Shows("Try survival"), 5f), Player.Screen());
		Assert.True(Player.Tap("btnOperatorNext"));
		Host.Run(1f);
		Assert.True(Player.Tap("btnSpawn_marine"));
		OS_Follower ally = null;
		Assert.True(RunUntil(() => (ally = System.Array.Find(Object.FindObjectsOfType<OS_Follower>(), f => f.forceSide == OS_LifeMover.FORCE_SIDE.ally)) != null, 2f), Player.Screen());
		Transform commander = OS_ForcesController.instance.commander.transform;
		ally.transform.position = commander.position + new Vector3(0f, -15f, 0f);
		Assert.True(RunUntil(() => Vector3.Distance(ally.transform.position, commander.position) < 2f, 1.5f), "ally at " + ally.transform.position);
	}

	// Speed cycles 1x → 1.5x; pause stops time, and quitting from it loses the stage: the failed
	// card, end_game, the result; its restart plays the stage again, and from the next loss, home.
	[Fact]
	public void QuittingFromPauseFailsTheStageAndGoesHome()
	{
		StartBattle("stage_1_1");
		Assert.True(Player.Tap("btnSpeed"));
		Assert.Equal(1.5f, Time.timeScale);
		for (int round = 0; round < 2; round++)
		{
			Assert.True(Player.Tap("btnPause"));
			Host.Run(0.5f);
			Assert.Equal(0f, Time.timeScale);
			Assert.True(Player.Tap("btnNegative"));
			Assert.True(RunUntil(() => Player.Screen().Contains("[panel game result"), 60f), Player.Screen());
			Assert.Contains("\"Mission failed\"", Player.Screen());
			if (round == 0)
			{
				Assert.True(Player.Tap("btnRestart"));
				Assert.True(RunUntil(() => OS_ForcesController.instance != null && OS_ForcesController.instance.commander != null && !Shows("[panel game result"), 30f), Player.Screen());
			}
		}
		Assert.True(Player.Tap("btnHome"));
		Assert.True(RunUntil(() => Application.loadedLevelName == "home", 20f));
	}
}

// The rules a stage battle rests on: what a summon needs, and what a shot takes.
public class BattleRulesTests : GameTest
{
	static string Marines()
	{
		return GameObject.Find("btnSpawn_marine").transform.Find("lblCnt").GetComponent<UILabel>().text;
	}

	[Fact]
	public void ASummonNeedsCommandPointsAFreeSlotAndStock()
	{
		BattleTests.StartBattle("stage_1_1");
		OS_Commander c = OS_ForcesController.instance.commander;
		Player.Tap("btnSpawn_marine");
		Host.Run(0.5f);
		Assert.Equal("0[FFFF00]/10", Marines());

		Host.Run(1f);
		Player.Tap("btnSpawn_marine");
		Host.Run(0.5f);
		Assert.Equal("1[FFFF00]/10", Marines());
		Assert.True(c.cp < 10f, "cp " + c.cp);

		c.unitCountMax = 1;
		Host.Run(2f);
		Player.Tap("btnSpawn_marine");
		Host.Run(0.5f);
		Assert.Equal("1[FFFF00]/10", Marines());

		c.unitCountMax = 8;
		OS_PlayerData.instance.getUnit("marine").unit_count = 1;
		Host.Run(2f);
		Player.Tap("btnSpawn_marine");
		Host.Run(0.5f);
		Assert.Equal("1[FFFF00]/1", Marines());
	}

	// A rifle shot (4 at attack level 0) does half to a machine; one aimed at another height passes.
	[Theory]
	[InlineData("enemy_marine", OS_LifeMover.HEIGHT_LEVEL.ground, 4f)]
	[InlineData("enemy_small_tank", OS_LifeMover.HEIGHT_LEVEL.ground, 2f)]
	[InlineData("enemy_marine", OS_LifeMover.HEIGHT_LEVEL.air, 0f)]
	public void AShotTakesItsDamageByTargetType(string enemy, OS_LifeMover.HEIGHT_LEVEL aimedAt, float damage)
	{
		BattleTests.StartBattle("stage_1_1");
		Vector3 far = new Vector3(30f, 0f, 0f);
		OS_LifeMover target = ObjectPoolController.Instantiate(Resources.Load("Units/" + enemy) as GameObject, far, Quaternion.identity).GetComponent<OS_LifeMover>();
		Host.Step();
		float life = target.life;
		OS_Bullet shot = ObjectPoolController.Instantiate(Resources.Load("Bullets/ally_rifle") as GameObject, far, Quaternion.identity).GetComponent<OS_Bullet>();
		shot.targetHeightLevel = aimedAt;
		Host.Frames(3);
		Assert.Equal(life - damage, target.life);
	}
}
