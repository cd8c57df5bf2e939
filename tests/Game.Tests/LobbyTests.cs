using UnityEngine;
using Xunit;

// The OS lobby, entered from the title as a player does: sign-in, login, level, lobby sync.
public class LobbyTests : GameTest
{
	static void EnterHome()
	{
		Player.Begin();
		Assert.True(RunUntil(() => Application.loadedLevelName == "title", 30f));
		LoadSceneManager.LoadLevel("home");
		Assert.True(RunUntil(() => Application.loadedLevelName == "home", 10f));
	}

	[Fact]
	public void SignInLogsInLoadsTheLevelAndSyncsTheLobby()
	{
		EnterHome();
		Assert.True(RunUntil(() => Shows("[panel text notice"), 20f), Player.Screen());
		Assert.True(RemoteLevelLoadManager.instance.isLevelSetup);
		Assert.Contains("Welcome, commander", Player.Screen());
		Player.Tap("btnNegative");
		Assert.True(RunUntil(() => Shows("[panel daily stamp"), 5f), Player.Screen());
		Player.Tap("btnPositive");
		Host.Run(2f);
		Assert.Contains("\"1,200\"", Player.Screen());
	}

	[Fact]
	public void AGuestSkipsTheSignInAndStillGetsTheLobby()
	{
		PlayerPrefs.SetInt("DF_GUEST_LOGIN", 1);
		EnterHome();
		// The lobby is synced without the login, so there is no commander: the operator asks for the first one.
		Assert.True(RunUntil(() => Shows("HOME_COACH_PICK_FIRST_COMMANDER"), 20f), Player.Screen());
		Assert.Null(KakaoManager.instance.localuser);
	}

	// The lobby's answer naming a newer data version than the level just loaded (here the held
	// version is set back as it comes) reloads the level and refreshes the data only: the lobby's
	// load runs once, so the daily stamp waits for the notice to close.
	[Fact]
	public void ANewerDataVersionReloadsTheLevelNotTheLobby()
	{
		EnterHome();
		Assert.True(RunUntil(() => RemoteLevelLoadManager.instance.dataVer == "1", 20f));
		RemoteLevelLoadManager.instance.dataVer = "0";
		Assert.True(RunUntil(() => RemoteLevelLoadManager.instance.dataVer == "1" && Shows("[panel text notice"), 20f), Player.Screen());
		Host.Run(3f);
		Assert.DoesNotContain("[panel daily stamp", Player.Screen());
	}

	// Each menu-strip button opens its panel, and the panel closes again.
	[Theory]
	[InlineData("btnBuyNewCommander", "[panel gacha commander")]
	[InlineData("btnCommanders", "[player_prop_window_chars")]
	[InlineData("btnAlly", "[panel ally popup")]
	[InlineData("btnEvent", "[panel webview(")]
	[InlineData("btnSkillShop", "[panel upgrade shop")]
	public void AMenuStripButtonOpensItsPanel(string button, string panel)
	{
		ReachLobby();
		Assert.True(Player.Tap(button));
		Assert.True(RunUntil(() => Shows(panel), 5f), Player.Screen());
		Host.Run(1f);
		Assert.True(Player.Tap("btnNegative"));
		Assert.True(RunUntil(() => !Shows(panel), 5f), Player.Screen());
	}
}

// The server request layer's rules (BRANELORServerUtil.coRequestWWW): error codes, retries.
public class LobbyServerErrorTests : GameTest
{
	// A request to a server of its own on the game's port, answering every path with this text
	// (null: no server while the request starts; it comes up a second later).
	MCSWWW Request(string answer)
	{
		Player.Begin();
		Assert.True(RunUntil(() => Application.loadedLevelName == "title", 30f));
		string www = System.IO.Path.Combine(dataFolder, "www");
		System.IO.Directory.CreateDirectory(www);
		System.IO.File.WriteAllText(System.IO.Path.Combine(www, "api.json"), answer ?? "{}");
		StopServer();
		MCSWWW r = new MCSWWW(SceneTable.Url("api"));
		BRANELORServerUtil.instance.StartCoroutine(BRANELORServerUtil.instance.coRequestWWW(r));
		if (answer == null)
			Host.Run(1f);
		using (new GameServer.Server(www, Player.Port))
			RunUntil(() => r.wwwStatus != MCSWWW.WWW_STATUS.requesting || Player.Screen().Contains("[panel message box"), 20f);
		StartServer();
		return r;
	}

	[Theory]
	[InlineData("402", "Your session has expired. The game will restart.", true)]
	[InlineData("204", "The server is under maintenance. Please try again later.", true)]
	[InlineData("311", "You cannot send more invitations now.", false)]
	[InlineData("999", "A problem occurred while talking to the server. Please try again later.", false)]
	public void ErrorCodesAlertAndFatalOnesRestartAtTheSplash(string code, string body, bool fatal)
	{
		MCSWWW r = Request("{\"err_code\":\"" + code + "\"}");
		Assert.Contains(body, Player.Screen());
		Player.Tap("btnPositive");
		Host.Run(3f);
		Assert.Equal(MCSWWW.WWW_STATUS.error, r.wwwStatus);
		Assert.Equal(fatal ? "splash" : "title", Application.loadedLevelName);
	}

	[Fact]
	public void ARetryAsksTheServerAgain()
	{
		MCSWWW r = Request(null);
		Assert.Equal(MCSWWW.WWW_STATUS.ok, r.wwwStatus);
		Assert.DoesNotContain("No connection", Player.Screen());
	}
}
