using System;
using System.Collections;
using System.IO;
using UnityEngine;
using Xunit;

// The OS lobby's school select and school ranking, the cross-promotion list and reward, and the review prompt.
public class LobbySchoolTests : GameTest
{
	static void Tap(params string[] names)
	{
		foreach (string name in names)
		{
			Assert.True(Player.Tap(name), name + "\n" + Player.Screen());
			Host.Run(2f);
		}
	}


	// The server's answers with the given ones changed (the level's key computed again), on the game's port.
	GameServer.Server Serve(Action<Hashtable> level, Action<Hashtable> login)
	{
		string www = Path.Combine(dataFolder, "www");
		foreach (string file in Directory.GetFiles(GameServer.Server.DefaultWww, "*", SearchOption.AllDirectories))
		{
			string to = Path.Combine(www, Path.GetRelativePath(GameServer.Server.DefaultWww, file));
			Directory.CreateDirectory(Path.GetDirectoryName(to));
			File.Copy(file, to);
		}
		Edit(Path.Combine(www, "get_datafile.php.json"), d =>
		{
			level((Hashtable)d["level"]);
			d["validation_key"] = HashtableToHashString.genValidationKey(d["level"]);
		});
		Edit(Path.Combine(www, "login.php.json"), d => login((Hashtable)d["user"]));
		StopServer();
		return new GameServer.Server(www, Player.Port);
	}

	static void Edit(string path, Action<Hashtable> change)
	{
		Hashtable d = (Hashtable)DorroRix.MiniJSON.jsonDecode(File.ReadAllText(path));
		change(d);
		File.WriteAllText(path, DorroRix.MiniJSON.jsonEncode(d));
	}

	[Fact]
	public void APlayerWithoutASchoolChoosesOneStepByStepAndSeesItsAreaRanking()
	{
		ReachLobby();
		Assert.Contains("[panel ranking]\n    \"Weekly ranking\"", Player.Screen());
		Tap("btnSchoolRankingLocal");
		Assert.Contains("Choose your school to join the school ranking.", Player.Screen());
		// Yes; Middle school, Seoul, Mapo-gu, the first school; Yes; OK.
		Tap("btnPositive", "cell_01", "cell_00", "cell_01", "cell_00");
		Assert.Contains("Is Hanbit Middle School your school?", Player.Screen());
		Tap("btnPositive");
		Assert.Contains("Hanbit Middle School has been set as your school.", Player.Screen());
		Tap("btnPositive");
		Assert.False(Shows("[panel school select"), Player.Screen());
		Assert.True(GameProgressManager.GetInstance().hasSchool());
		// The ranking board is titled with the school once the lobby's contents update.
		Assert.Contains("[panel ranking]\n    \"Hanbit Middle School\"", Player.Screen());
		Tap("btnSchoolRankingLocal");
		string screen = Player.Screen();
		Assert.Contains("\"School ranking: Gangnam-gu\"", screen);
		Assert.Contains("\"48,200\"", screen);
		Assert.Contains("<BK_GUI_medal_02>", screen);
		// The other tab: the top schools with their regions.
		Tap("tabSchoolGlobal");
		Assert.Contains("\"Busan Haeundae-gu\"", Player.Screen());
	}

	// Close pressed while the ranking still loads closes the box once it has loaded.
	[Fact]
	public void TheSchoolRankingClosedWhileItLoadsCloses()
	{
		ReachLobby();
		Assert.True(Player.Tap("btnSchoolRankingGlobal"));
		Assert.True(Player.Tap("btnClose"), Player.Screen());
		Host.Run(3f);
		Assert.False(Shows("[panel school ranking"), Player.Screen());
	}

	[Fact]
	public void NoKeepsTheSchoolListAndBackStepsUpToTheGrades()
	{
		ReachLobby();
		Tap("btnSchoolRankingLocal", "btnPositive", "cell_01", "cell_00", "cell_01", "cell_00", "btnNegative");
		Assert.Contains("\"Saebyeok Middle School\"", Player.Screen());
		Assert.False(GameProgressManager.GetInstance().hasSchool());
		Tap("btnBack");
		Assert.Contains("\"Mapo-gu\"", Player.Screen());
		Tap("btnBack", "btnBack");
		Assert.Contains("\"High school\"", Player.Screen());
		Assert.False(Shows("(btnBack)"), Player.Screen());
	}

	[Fact]
	public void TheCrossPromotionListShowsThePartnerGamesAndATapOpensOne()
	{
		ReachLobby();
		Tap("btnCrossshock");
		string screen = Player.Screen();
		Assert.Contains("\"Sing a song every day.\"", screen);
		Assert.Contains("\"+100\"", screen);
		Tap("cell_00");
		Assert.Contains("market://details?id=song", Host.OpenedURLs);
	}

	[Fact]
	public void APlayerSentByAPartnerGameGetsTheCrossPromotionReward()
	{
		com.dorrorix.CyronexManager.crossShockUserKey = "partner-7";
		try
		{
			Player.Begin();
			Assert.True(RunUntil(() => Application.loadedLevelName == "title", 30f));
			LoadSceneManager.LoadLevel("home");
			Assert.True(RunUntil(() => Shows("[panel text notice"), 30f), Player.Screen());
			Tap("btnNegative");
			Player.Tap("btnPositive");
			Assert.True(RunUntil(() => Shows("Thanks for trying our other game! 100 coins"), 10f), Player.Screen());
			Assert.Equal(600, PlayerPrefs.GetInt("DF_COINS_IN_POSSESION"));
		}
		finally
		{
			com.dorrorix.CyronexManager.crossShockUserKey = string.Empty;
		}
	}

	[Fact]
	public void TheFifthRoundAsksForAReviewAndOpensTheStore()
	{
		using (Serve(level => { }, user => { user["time_played"] = "4"; user["total_playtime"] = "3600"; }))
		{
			ReachLobby();
			KKHomeManager.instance.StartCoroutine(KKHomeManager.instance.showGameResult(new GameResultInfoRun("g1", 900, 40, 25, 60, 0f, 0f, 0f, 150, 320f)));
			Assert.True(RunUntil(() => Shows("Write a review and get 500 coins!"), 20f), Player.Screen());
			Player.Tap("btnReview");
			Host.Run(2f);
			Assert.Contains("Your review reward has been added.", Player.Screen());
			Player.Tap("btnPositive");
			Host.Run(2f);
			Assert.True(Host.OpenedURLs.Contains("market://details?id=squad"), Player.Screen());
			Assert.True(PlayerPrefs.HasKey("KDF_REWARD_TIME"));
		}
		StartServer();
	}

	[Fact]
	public void AReviewRewardFallenDueIsClaimedAfterTheNextResultAndOnlyOnce()
	{
		PlayerPrefs.SetString("KDF_REWARD_TIME", DateTime.Now.AddMinutes(-1).ToBinary().ToString());
		using (Serve(level => ((Hashtable)level["kReviewInfo"])["android"] = new Hashtable { { "enabled", "1" }, { "reward_coin", "500" }, { "url", "" } }, user => { }))
		{
			ReachLobby();
			KKHomeManager.instance.StartCoroutine(KKHomeManager.instance.showGameResult(new GameResultInfoRun("g1", 900, 40, 25, 60, 0f, 0f, 0f, 150, 320f)));
			Assert.True(RunUntil(() => PlayerPrefs.GetInt("DF_COINS_IN_POSSESION") == 1000, 20f), Player.Screen());
			Assert.True(BRANELOR_ConfirmReviewManager.instance.getRewardTime("KDF_REWARD_TIME") > DateTime.Now.AddYears(9));
		}
		StartServer();
	}

	[Fact]
	public void TheTermsAreDueOnlyWhileTheLevelTurnsThemOnAndTheyAreNotAgreed()
	{
		using (Serve(level => ((Hashtable)level["eula"])["active"] = new Hashtable { { "android", true } }, user => { }))
		{
			ReachLobby();
			Assert.True(EULAstatManager.shouldShowEULA());
			PlayerPrefs.SetInt("DF_EULA_AGREED_1", 1);
			Assert.False(EULAstatManager.shouldShowEULA());
		}
		StartServer();
	}
}
