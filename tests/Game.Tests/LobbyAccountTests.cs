using System.Linq;
using UnityEngine;
using Xunit;

// The OS lobby's account and service jobs: settings, account, back button, version check, result screens.
public class LobbyAccountTests : GameTest
{
	[Fact]
	public void ARunResultCountsUpTheBattlesNumbersAndGoesHome()
	{
		ReachLobby();
		GameResultInfoRun info = new GameResultInfoRun("g1", 900, 40, 25, 60, 0f, 0f, 0f, 150, 320f);
		KKHomeManager.instance.StartCoroutine(KKHomeManager.instance.showGameResult(info));
		Host.Run(8f);
		string screen = Player.Screen();
		Assert.Contains("[panel game run result", screen);
		Assert.Contains("\"320m\"", screen);
		Assert.Contains("\"150kills\"", screen);
		Assert.Contains("\"" + info.TotalScore.ToString(AppConfig.kScoreFormat) + "\"", screen);
		Player.Tap("btnHome");
		Assert.True(RunUntil(() => !Shows("[panel game run result") && Shows("[panel ranking"), 10f), Player.Screen());
	}

	[Fact]
	public void TheBackButtonAsksBeforeQuitting()
	{
		ReachLobby();
		Input.SetKeyDownForOneFrame(KeyCode.Escape);
		Host.Run(1f);
		Assert.Contains("Quit the game?", Player.Screen());
		Player.Tap("btnNegative");
		Host.Run(1f);
		Assert.False(Host.QuitRequested);
		Input.SetKeyDownForOneFrame(KeyCode.Escape);
		Host.Run(1f);
		Player.Tap("btnPositive");
		Host.Run(1f);
		Assert.True(Host.QuitRequested);
	}
	[Fact]
	public void SettingsKeepTheSoundOptionAndLogOutToTheSplash()
	{
		ReachLobby();
		Player.Tap("btnSettings");
		Host.Run(1f);
		Assert.Contains("[panel settings", Player.Screen());
		Assert.Equal(3, Player.Screen().Split("<checkmark>").Length);
		Player.Tap("chkSFX");
		Host.Run(0.5f);
		// The switched-off option's checkmark is gone; music's stays.
		Assert.Equal(2, Player.Screen().Split("<checkmark>").Length);
		Assert.Equal(0, PlayerPrefs.GetInt("DF_OPTION_SFX", 1));
		Assert.Equal(0f, AudioController.GetCategoryVolume("SFX"));
		// The options' help buttons tell what low quality and easy control do.
		Player.Tap("btnLowOpHelp");
		Assert.True(RunUntil(() => Shows("runs slowly"), 5f), Player.Screen());
		Player.Tap("btnPositive");
		Player.Tap("btnEasyControlHelp");
		Assert.True(RunUntil(() => Shows("you only choose where to go"), 5f), Player.Screen());
		Player.Tap("btnLogout");
		Assert.True(RunUntil(() => Application.loadedLevelName == "splash", 10f), Player.Screen());
		Assert.Equal(0, PlayerPrefs.GetInt("DF_EULA_AGREED_1", -1));
	}

	[Fact]
	public void UnregisterDeletesTheAccountAndWipesThePreferences()
	{
		ReachLobby();
		PlayerPrefs.SetInt("DF_OPTION_SFX", 0);
		Player.Tap("btnSettings");
		Host.Run(1f);
		Player.Tap("btnUnregister");
		Host.Run(1f);
		Assert.Contains("Delete your account", Player.Screen());
		Player.Tap("btnPositive");
		Assert.True(RunUntil(() => Application.loadedLevelName == "splash", 10f), Player.Screen());
		Assert.False(PlayerPrefs.HasKey("DF_OPTION_SFX"));
	}

	// With no server the account stays, and the loading overlay goes once the alert is closed.
	[Fact]
	public void AnUnregisterThatFailsKeepsTheAccountAndClearsTheLoading()
	{
		ReachLobby();
		Player.Tap("btnSettings");
		Host.Run(1f);
		Player.Tap("btnUnregister");
		Host.Run(1f);
		StopServer();
		try
		{
			Player.Tap("btnPositive");
			Assert.True(RunUntil(() => Shows("No connection"), 30f), Player.Screen());
			Player.Tap("btnPositive");
			Host.Run(1f);
		}
		finally
		{
			StartServer();
		}
		Assert.Equal("home", Application.loadedLevelName);
		Assert.False(Shows("[panel loading"), Player.Screen());
	}

	[Fact]
	public void TutorialResetAsksFirstAndRestartsIntoTheTutorial()
	{
		ReachLobby();
		PlayerPrefsX.SetBool("DF_OS_USERPREF_TUTORIAL_FINISHED", true);
		Player.Tap("btnSettings");
		Host.Run(1f);
		Player.Tap("btnTutorialReset");
		Host.Run(1f);
		Player.Tap("btnNegative");
		Host.Run(1f);
		Assert.False(OS_GameUtil.shouldStartTutorial());
		Player.Tap("btnTutorialReset");
		Host.Run(1f);
		Player.Tap("btnPositive");
		Assert.True(RunUntil(() => Application.loadedLevelName == "splash", 10f), Player.Screen());
		Assert.True(OS_GameUtil.shouldStartTutorial());
		// The tutorial plays as on a first start: its preset gives the intro's minigunners to summon.
		Assert.True(RunUntil(() => Object.FindObjectsOfType<OS_Follower>().Count(f => f.unitType == OS_LifeMover.UNIT_TYPE.minigun) == 2, 40f), Player.Screen());
	}
	[Fact]
	public void LeavingTheAppSchedulesTheFourRemindersAndComingBackCancelsThem()
	{
		ReachLobby();
		Host.SendToAll("OnApplicationPause", true);
		Assert.Equal(new int[] { 1001, 1002, 1003, 1004 }, com.dorrorix.game.BRANELORAlarmManager.alarms.Keys.OrderBy(k => k));
		Assert.Contains("Your squad is waiting for you!", com.dorrorix.game.BRANELORAlarmManager.alarms[1001]);
		Host.SendToAll("OnApplicationPause", false);
		Assert.Empty(com.dorrorix.game.BRANELORAlarmManager.alarms);
	}
	[Fact]
	public void AnotherVersionOnTheServerOffersTheStore()
	{
		Player.Begin();
		Assert.True(RunUntil(() => Application.loadedLevelName == "title", 30f));
		string www = System.IO.Path.Combine(dataFolder, "www");
		System.IO.Directory.CreateDirectory(www);
		System.IO.File.WriteAllText(System.IO.Path.Combine(www, "version.txt"), "1.0.1");
		StopServer();
		using (new GameServer.Server(www, Player.Port))
		{
			Host.Make("Observer", typeof(DorroRixObserver));
			Assert.True(RunUntil(() => EtceteraAndroid.openAlert != null, 10f), Player.Screen());
		}
		StartServer();
		Player.Tap("OK");
		Assert.Contains(AppConfig.kThisAppURL, Host.OpenedURLs);
	}
}
