using System;
using UnityEngine;
using Xunit;

// The saved and guarded values the song game's jobs rest on, and BD_PlayerData's daily rules.
public class SongGameValuesTests : GameTest
{
	[Fact]
	public void PersistentValuesAreSavedAtOnceAndDailyOnesLastOneDay()
	{
		new BRANELORPersistentInt { DF_KEY = "K_INT" }.val = 7;
		new BRANELORPersistentString { DF_KEY = "K_STR" }.val = "seven";
		new BRANELORDailyPersistentInt { DF_KEY = "K_DAY" }.val = 3;
		new BRANELORDailyPersistentInt { DF_KEY = "K_OLD" }.val = 4;
		PlayerPrefs.SetString("K_OLD_DATE", DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd"));

		Assert.Equal(7, new BRANELORPersistentInt { DF_KEY = "K_INT" }.val);
		Assert.Equal("seven", new BRANELORPersistentString { DF_KEY = "K_STR" }.val);
		Assert.Equal(0, new BRANELORPersistentInt { DF_KEY = "K_NONE" }.val);
		Assert.Equal("", new BRANELORPersistentString { DF_KEY = "K_NONE" }.val);
		Assert.Equal(3, new BRANELORDailyPersistentInt { DF_KEY = "K_DAY" }.val);
		Assert.Equal(0, new BRANELORDailyPersistentInt { DF_KEY = "K_OLD" }.val);
	}

	[Fact]
	public void GuardedNumbersKeepTheirValueThroughChanges()
	{
		BRANELORIntNumber i = new BRANELORIntNumber();
		i.setValue(1200);
		i.addDelta(34);
		Assert.Equal(1234, i.Hidden());
		BRANELORFloatNumber f = new BRANELORFloatNumber();
		f.setValue(12.5f);
		f.addDelta(0.5f);
		Assert.Equal(13f, f.Hidden());
		BRANELORDoubleNumber d = new BRANELORDoubleNumber();
		d.setValue(12.5);
		d.addDelta(0.5);
		Assert.Equal(13.0, d.Hidden());
	}

	// Missed feeding days cost feed stars (2, 4, 6, ...), once per day however often the game opens,
	// and can take the level down.
	[Fact]
	public void MissedFeedingDaysCostFeedStarsOnce()
	{
		EPlayerPrefs.SetInt("DF_FEED_STARS", 40);
		EPlayerPrefs.SetString("DF_LAST_FEED_DATE", DateTime.Now.AddDays(-4).ToString("yyyy-MM-dd"));
		Player.Begin();
		Assert.True(RunUntil(() => BD_PlayerData.instance != null, 30f));
		BD_PlayerData player = BD_PlayerData.instance;
		Assert.Equal(28, (int)player.feedStars);
		Assert.Equal(1, (int)player.allabex_level);
		Assert.True(player.isRegressed);

		player.checkRegression();
		Assert.Equal(28, EPlayerPrefs.GetInt("DF_FEED_STARS", 0));
	}

	// Sharing pays 200 stars a time up to the day's cap, then only says the cap is reached.
	[Fact]
	public void SharingPaysUpToTheDailyCap()
	{
		Player.Begin();
		Assert.True(RunUntil(() => Application.loadedLevelName == "title" && BD_PlayerData.instance != null, 30f));
		BD_PlayerData player = BD_PlayerData.instance;
		for (int i = 0; i < 4; i++)
		{
			player.onShareFinished();
			Host.Run(2f);
			Player.Tap("btnPositive");
			Host.Run(1f);
		}
		Assert.Equal(600, EPlayerPrefs.GetInt("DF_TODAY_STAR", 0));
		Assert.Equal(DateTime.Now.ToString("yyyy-MM-dd"), EPlayerPrefs.GetString("DF_LAST_SHARE_DATE", ""));
	}
}
