using System.Linq;
using PriveNia;
using UnityEngine;
using Xunit;

// The AllabexCloud client on the home: sign in, leaderboard, score submit, auto-login, log out,
// the email confirmation and the password reset, against the server stand-in's answers under www/cloud.
public class CloudTests : GameTest
{
	static void ReachHome()
	{
		// A new run of the program: the engine reset leaves the cloud's static events holding the old
		// objects' handlers, which a new process would not have.
		foreach (string e in new[] { "OnLogin", "OnLoginFailed" })
			typeof(AllabexCloudEvent).GetField(e, System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, null);
		Player.Begin();
		Assert.True(RunUntil(() => Application.loadedLevelName == "title" && BD_PlayerData.instance != null, 30f));
		Host.Run(1f);
		while (Player.Tap("btnPositive") || Player.Tap("btnNegative"))
			Host.Run(1f);
		Player.Tap("btnStart");
		Assert.True(RunUntil(() => Application.loadedLevelName == "home", 10f));
		Host.Run(2f);
	}

	static GameObject Active(string name)
	{
		return Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).FirstOrDefault(g => g.name == name && g.activeInHierarchy);
	}

	// The button of that box (the home's other popups have buttons so named too).
	static void TapIn(string box, string button)
	{
		Transform b = Active(box + "(Clone)").GetComponentsInChildren<Transform>().First(t => t.name == button);
		UICamera.Notify(b.gameObject, "OnClick", null);
		Host.Run(2f);
	}

	static void SignIn(string name, bool auto)
	{
		Assert.True(Player.Tap("btnCloudLogin"));
		Active("inputName").GetComponent<UIInput>().value = name;
		Active("inputPassword").GetComponent<UIInput>().value = "secret";
		Active("tglAutoLogin").GetComponent<UIToggle>().value = auto;
		Host.Run(0.1f);
		Assert.True(Player.Tap("btnLogin"));
		Host.Run(2f);
	}

	[Fact]
	public void SignInShowsTheLeaderboardSendsTheScoreAndSignsInAgainByItself()
	{
		ReachHome();
		// A score made while signed out waits, with a prompt, until the sign-in.
		AllabexCloudLeaderboardManager.instance.StartCoroutine(AllabexCloudLeaderboardManager.instance.sendScore(0, 1500));
		Host.Run(1f);
		TapIn("Panel Allabex Cloud Signup Prompt", "btnPositive");

		SignIn("test_user", true);
		Assert.Equal("test_user", Active("lblName").GetComponent<UILabel>().text);
		Assert.Null(Active("pnlLogin"));
		Assert.Null(Active("Panel Allabex Cloud SignIn(Clone)"));
		Assert.Equal(1500, AllabexCloudUser.Me.game_high_score);
		Assert.Contains("Your score is on the leaderboard.", Player.Screen());
		TapIn("Panel Allabex Cloud Messagebox", "btnPositive");

		Assert.True(Player.Tap("btnCloudLeaderboard"));
		Host.Run(3f);
		AllabexCloudLeaderboardCell[] cells = Object.FindObjectsOfType<AllabexCloudLeaderboardCell>().Where(c => c.name.StartsWith("cell_")).OrderBy(c => c.name).ToArray();
		Assert.Equal(new[] { "top_singer|5,000", "test_user|1,200", "friend_one|800" }, cells.Select(c => c.lblName.text + "|" + c.lblScore.text));
		Assert.Equal("medal_1", cells[0].rankingBadge.spriteName);
		Assert.True(cells[1].bgMine.gameObject.activeSelf);
		Assert.Contains("High scores", Player.Screen());

		// The next start signs in with the saved login; log out forgets it.
		Player.Setup(dataFolder);
		ReachHome();
		Assert.Equal("test_user", Active("lblName").GetComponent<UILabel>().text);
		Assert.True(Player.Tap("btnCloudLogout"));
		Host.Run(1f);
		TapIn("Panel Allabex Cloud confirm logout", "btnPositive");
		Assert.NotNull(Active("btnCloudLogin"));
		Assert.False(AllabexCloudSavedLoginInfo.shouldAudoLogin());
		Assert.Equal("", AllabexCloudSavedLoginInfo.instance.savedPasswd.val);
	}

	// A sign-in sent while the connection is down for a moment goes through on a retry.
	[Fact]
	public void ASignInGoesThroughOnARetryOnceTheServerAnswers()
	{
		ReachHome();
		StopServer();
		try
		{
			SignIn("test_user", false);
		}
		finally
		{
			StartServer();
		}
		Host.Run(10f);
		Assert.True(AllabexCloudUser.instance.isAuthenticated(), Player.Screen());
		Assert.Equal("test_user", Active("lblName").GetComponent<UILabel>().text);
	}

	// A score the server did not take is sent at the next sign-in, and only once.
	[Fact]
	public void AScoreThatFailsGoesAtTheNextSignInOnce()
	{
		ReachHome();
		SignIn("test_user", false);
		StopServer();
		try
		{
			AllabexCloudLeaderboardManager.instance.StartCoroutine(AllabexCloudLeaderboardManager.instance.sendScore(0, 1500));
			Assert.True(RunUntil(() => Player.Screen().Contains("No connection"), 30f), Player.Screen());
			TapIn("panel message box", "btnPositive");
		}
		finally
		{
			StartServer();
		}
		for (int signIn = 0; signIn < 2; signIn++)
		{
			Assert.True(Player.Tap("btnCloudLogout"));
			Host.Run(1f);
			TapIn("Panel Allabex Cloud confirm logout", "btnPositive");
			SignIn("test_user", false);
			Assert.Equal(signIn == 0, Player.Screen().Contains("Your score is on the leaderboard."));
			if (signIn == 0)
				TapIn("Panel Allabex Cloud Messagebox", "btnPositive");
		}
	}

	// A user whose email is not confirmed stays signed out and may ask for the email again.
	[Fact]
	public void UnconfirmedEmailOffersToResendTheConfirmation()
	{
		ReachHome();
		AllabexCloud.instance.base_application = SceneTable.CloudApplication + "-unverified";
		SignIn("new_user", false);
		Assert.False(AllabexCloudUser.instance.isAuthenticated());
		TapIn("Panel Allabex Cloud signup resend email", "btnPositive");
		Assert.NotNull(Active("Panel Allabex Cloud signup complete(Clone)"));
		Assert.NotNull(Active("btnCloudLogin"));
	}

	[Fact]
	public void ForgottenPasswordSendsTheResetEmail()
	{
		ReachHome();
		Assert.True(Player.Tap("btnCloudLogin"));
		Assert.True(Player.Tap("btnFindPassword"));
		Active("inputFindName").GetComponent<UIInput>().value = "test_user";
		Host.Run(0.1f);
		Assert.True(Player.Tap("btnFind"));
		Assert.Contains(TextManager.GetText("ALLABEX_CLOUD_CONFIRM_FIND_PASSWORD_EMAIL"), Player.Screen());
		TapIn("Panel Allabex Cloud Messagebox", "btnPositive");
		Assert.Contains(TextManager.GetText("ALLABEX_CLOUD_REGISTRATION_COMPLETE_CHECK_EMAIL_TO_FIND_PASSWORD"), Player.Screen());
	}
}
