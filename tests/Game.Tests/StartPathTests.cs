/*
 * Walks the game's start path through its outcomes: a normal fetch of config and song bundle, a
 * missing server answered by a retry box, offline and non-JSON configs that go on from the data an
 * earlier run cached, the title popups with their once-a-day reward, and the title's buttons.
 * Tests that stop the shared server restart it in finally, so later tests find it running.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The start path: splash (config and data bundle) → title (its popups and buttons) → home.
public class StartPathTests : GameTest
{
	// Answers the title's popups as a player does: the ad page, the welcome box, the daily reward, the event box.
	static void AnswerTitlePopups()
	{
		// Each box is waited for before its tap, and the taps follow the order the title shows the
		// boxes.
		Assert.True(RunUntil(() => Shows("web page:"), 5f));
		Player.Tap("btnNegative");
		Assert.True(RunUntil(() => Shows("[panel welcome box"), 5f));
		Player.Tap("btnPositive");
		Assert.True(RunUntil(() => Shows("<stamp_checked>"), 5f));
		Player.Tap("btnPositive");
		Assert.True(RunUntil(() => Shows("[panel event introduction"), 5f));
		Player.Tap("btnNegative");
		Host.Run(1f);
	}

	[Fact]
	public void SplashFetchesTheDataAndOpensTheTitle()
	{
		ReachTitle();

		BD_LevelManager levels = ((GameObject)Resources.Load("BDGameData_careok")).GetComponent<BD_LevelManager>();
		// The three songs here are the ones the home screen later shows as thumbnails.
		Assert.Equal(new[] { "song_01", "song_02", "song_03" }, levels.songs_careok.Select(s => s.Bundle));
		Assert.Equal("1", PlayerPrefs.GetString("infoJsonVersion"));
		Assert.Equal(1, PlayerPrefs.GetInt("infoAssetBundleVersion"));
	}

	[Fact]
	public void WithoutTheServerTheSplashOffersARetry()
	{
		// With no server the splash stays put behind a box whose only way on is the retry.
		StopServer();
		Player.Begin();
		Assert.True(RunUntil(() => Shows("[panel no close button message box"), 30f));
		Assert.Equal("splash", Application.loadedLevelName);

		StartServer();
		Player.Tap("btnPositive");
		Assert.True(RunUntil(() => Application.loadedLevelName == "title", 30f));
	}

	[Fact]
	public void OfflineTheSplashGoesOnWithTheCachedBundle()
	{
		// This first, online run leaves the bundle cached for the offline run after it.
		ReachTitle();
		Player.Setup(dataFolder);
		StopServer();
		try
		{
			ReachTitle();
		}
		finally
		{
			StartServer();
		}
	}

	// A network's login page answered in place of the config: the splash goes on with the cached bundle.
	[Fact]
	public void AConfigThatIsNotJsonGoesOnWithTheCachedBundle()
	{
		ReachTitle();
		Player.Setup(dataFolder);
		string www = System.IO.Path.Combine(dataFolder, "www");
		System.IO.Directory.CreateDirectory(www);
		System.IO.File.WriteAllText(System.IO.Path.Combine(www, "info.json"), "<html><body>Sign in to the network</body></html>");
		// The default server is stopped so the server on the folder below can take the same port.
		StopServer();
		try
		{
			using (new GameServer.Server(www, Player.Port))
				ReachTitle();
		}
		finally
		{
			StartServer();
		}
	}

	[Fact]
	public void TitlePopupsAreAnsweredAndTheDailyRewardIsPaidOncePerDay()
	{
		ReachTitle();
		AnswerTitlePopups();
		Assert.Equal(10, PlayerPrefs.GetInt("DF_STAR"));

		Player.Setup(dataFolder);
		// Same day, same data: the daily reward box must not come back and the 10 stars stay.
		ReachTitle();
		Host.Run(3f);
		Assert.False(Shows("[panel Daily Login Reward"));
		Assert.Equal(10, PlayerPrefs.GetInt("DF_STAR"));
	}

	[Fact]
	public void SettingsButtonOpensTheSettings()
	{
		ReachTitle();
		AnswerTitlePopups();
		Player.Tap("btnOption");
		Assert.True(RunUntil(() => Shows("[panel settings (bgm_sfx)"), 5f));
	}

	[Fact]
	public void StartOpensTheHomeWithOneThumbnailPerSong()
	{
		ReachTitle();
		AnswerTitlePopups();
		Player.Tap("btnStart");
		Assert.True(RunUntil(() => Application.loadedLevelName == "home", 10f));
		Host.Run(1f);
		string screen = Player.Screen();
		Assert.Contains("<thumb_song_01>", screen);
		Assert.Contains("<thumb_song_03>", screen);
		// Each thumbnail clone is its own line in the screen dump, so three lines mean three
		// songs.
		Assert.Equal(3, screen.Split('\n').Count(l => l.Contains("(song thumb(Clone))")));
	}
}
