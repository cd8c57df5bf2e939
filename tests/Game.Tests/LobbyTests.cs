using UnityEngine;
using Xunit;

// The OS lobby, entered from the title as a player does: sign-in, login, level, lobby sync.
public class LobbyTests : GameTest
{
	static bool Shows(string text)
	{
		return Player.Screen().Contains(text);
	}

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
}
