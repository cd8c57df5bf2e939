/*
 * Home-screen panels and song taps are checked by booting to the title, clearing its popups and
 * entering home. Box finds an open message box by name prefix, and TapIn sends press, release and
 * click to a named button inside that box. Tests read panel labels and sprites through Box and
 * Cleared, and compare them with the quest, achievement, player and downloader singletons.
 * ReachHome's optional hook runs before the start tap, so data it changes is in place before home
 * builds its song thumbs.
 */
using System.Linq;
using DrariTix;
using UnityEngine;
using Xunit;

// The home's panels (quests, achievements, trophies, star shop, settings), the rank and sign-up buttons,
// and a song's tap from download to the video scene.
public class HomePanelTests : GameTest
{
	static string Screen()
	{
		return Player.Screen();
	}

	static void ReachHome(System.Action beforeHome = null)
	{
		// The title is only accepted once BD_PlayerData exists, because the tests read it right
		// after reaching home.
		Player.Begin();
		Assert.True(RunUntil(() => Application.loadedLevelName == "title" && BD_PlayerData.instance != null, 30f));
		Host.Run(1f);
		// Player.Tap returns false when no such button is found, so the loop ends only when
		// neither a positive nor a negative button is left on screen.
		while (Player.Tap("btnPositive") || Player.Tap("btnNegative"))
			Host.Run(1f);
		// The hook runs after the title popups are closed and before home loads.
		beforeHome?.Invoke();
		Player.Tap("btnStart");
		Assert.True(RunUntil(() => Application.loadedLevelName == "home", 10f));
		Host.Run(2f);
	}

	// The box's own button (other popups of the home may be open beside it).
	static Transform Box(string name)
	{
		// StartsWith lets "(Clone)" and other suffixes match, and only active message boxes count.
		// FirstOrDefault returns null when none is open, which tests use to check for absence.
		return Object.FindObjectsOfType<Transform>().FirstOrDefault(t => t.name.StartsWith(name) && t.GetComponent<UIMCSMessageBox>() != null && t.gameObject.activeInHierarchy);
	}

	static void TapIn(string box, string button)
	{
		GameObject b = Box(box).GetComponentsInChildren<Transform>().First(t => t.name == button).gameObject;
		// The press, release and click events are sent together, so a handler on any of them fires
		// as it would on a real tap.
		UICamera.Notify(b, "OnPress", true);
		UICamera.Notify(b, "OnPress", false);
		UICamera.Notify(b, "OnClick", null);
		Host.Run(1f);
	}

	static string[] Cleared(string box)
	{
		// A cleared row is found by its spriteCleared sprite; the row's first label, reached
		// through the sprite's parent, gives its name.
		return Box(box).GetComponentsInChildren<UISprite>().Where(s => s.name == "spriteCleared").Select(s => s.transform.parent.GetComponentInChildren<UILabel>().text).ToArray();
	}

	[Fact]
	public void DailyQuestsListTodaysQuestsAndPayTheirRewardOnce()
	{
		ReachHome();
		Assert.True(Player.Tap("btnDailyQuests"));
		Host.Run(1f);
		// Every label is joined with "|", so each quest's name and reward must be adjacent labels
		// to match "name|reward|".
		string box = Box("panel daily quests list box").GetComponentsInChildren<UILabel>().Aggregate("", (s, l) => s + l.text + "|");
		// Three drawn from the data's six quests.
		Assert.Equal(6, BD_DailyQuestManager.instance.quests.Count);
		BD_DailyQuestInfo[] today = BD_DailyQuestManager.instance.todayQuests.ToArray();
		Assert.Equal(3, today.Length);
		foreach (BD_DailyQuestInfo q in today)
			Assert.Contains(q.questName_en + "|" + q.rewardStarCount + "|", box);
		Assert.Empty(Cleared("panel daily quests list box"));
		TapIn("panel daily quests list box", "btnNegative");

		int stars = BD_PlayerData.instance.star;
		// The loop commits val + 1 actions because i runs from 0 to val inclusive; for val 3 that
		// is four commits. The reward must still be paid just once.
		for (int i = 0; i <= today[0].val; i++)
			BD_DailyQuestManager.instance.commitQuestAction(today[0].type, today[0].quest_info_val);
		Assert.Equal(stars + today[0].rewardStarCount, (int)BD_PlayerData.instance.star);
		Player.Tap("btnDailyQuests");
		Host.Run(1f);
		// When the panel is reopened, only the first quest carries the cleared sprite.
		Assert.Equal(new[] { today[0].questName_en }, Cleared("panel daily quests list box"));
	}

	[Fact]
	public void AchievementsAndTrophiesFollowTheAchievementsState()
	{
		ReachHome();
		// Three commits of listen_to_song with value 2 clear exactly one achievement, and the
		// trophy list reflects that state.
		for (int i = 0; i < 3; i++)
			BD_AchievementManager.instance.commitAchievementAction(BD_AchievementManager.QUEST_TYPE.listen_to_song, 2);
		Player.Tap("btnAchievements");
		Host.Run(1f);
		Assert.Equal(new[] { "Sing the Sharing Song 3 times" }, Cleared("panel achievement list box"));
		Assert.Contains("<icon_trophy>", Screen());
		TapIn("panel achievement list box", "btnNegative");

		Player.Tap("btnTrophies");
		Host.Run(1f);
		string[] trophies = Box("panel trophy list box").GetComponentsInChildren<UISprite>().Select(s => s.spriteName).ToArray();
		// Only the first trophy shows its on sprite.
		Assert.Equal(new[] { "trophy_01_on", "trophy_02_off", "trophy_03_off" }, trophies);
	}

	[Fact]
	public void StarShopShowsTheSelectedProductAndBuyingLeavesTheStarsUnpaid()
	{
		ReachHome();
		int stars = BD_PlayerData.instance.star;
		Player.Tap("btnStarShop");
		Host.Run(1f);
		Assert.Contains("\"Get 100 stars to unlock songs and feed your friend.\"", Screen());
		// Tapping a product swaps the description and price shown, from 100 stars to 300 stars at
		// $1.99.
		TapIn("panel star shop", "product COIN_25000");
		Assert.Contains("\"Get 300 stars to unlock songs and feed your friend.\"", Screen());
		Assert.Contains("\"$1.99\"", Screen());
		TapIn("panel star shop", "btnBuy");
		// The billing service answers unpaid: the purchase-failed box, and no stars.
		Assert.True(RunUntil(() => Screen().Contains("\"Purchase failed\""), 5f), Screen());
		// A failed purchase adds no stars and leaves the shop open.
		Assert.Equal(stars, (int)BD_PlayerData.instance.star);
		Assert.NotNull(Box("panel star shop"));
	}

	[Fact]
	public void SettingsSliderKeepsTheMusicVolume()
	{
		// The settings button is reached from the title, without entering home.
		Player.Begin();
		Assert.True(RunUntil(() => Application.loadedLevelName == "title" && BD_PlayerData.instance != null, 30f));
		Host.Run(1f);
		while (Player.Tap("btnPositive") || Player.Tap("btnNegative"))
			Host.Run(1f);
		Player.Tap("btnOption");
		Host.Run(1f);
		// Setting the slider value alone is enough: the preference is stored as a whole percentage
		// (0.3 gives 30), and the audio manager takes 0.3.
		Box("panel settings (bgm_sfx)").GetComponentInChildren<SettingsPanelController>().sliderBGM.value = 0.3f;
		Assert.Equal(30, PlayerPrefs.GetInt("DF_VOLUME_BGM"));
		Assert.Equal(0.3f, BRANELORAudioManager.instance.volume_bgm, 3);
	}

	// check_uuid answers unregistered, and the event's dates are past: each button ends at its gate.
	[Fact]
	public void RankAndSignupStopAtMembershipAndExpiry()
	{
		ReachHome();
		Assert.False(WebviewManager.instance.isRegisterd);
		Assert.Equal("Sign up", GameObject.Find("btnRegister").GetComponentInChildren<UILabel>().text);

		Player.Tap("btnRank");
		Host.Run(1f);
		// The config's rank rule, as the splash stored it.
		string rule = PlayerPrefs.GetString("rankMessage_" + TextManager.Lang);
		// The rule must be non-empty, or the quoted check below would pass on any empty label.
		Assert.NotEmpty(rule);
		Assert.Contains("\"" + rule + "\"", Screen());
		TapIn("panel leaderboard and competition message box", "btnPositive");
		// The positive answer leads to a second box that has no close button and shows the rankmsg
		// text.
		Assert.Equal(TextManager.GetText("rankmsg"), Box("panel no close button message box").Find("lblBody").GetComponent<UILabel>().text);
		TapIn("panel no close button message box", "btnPositive");

		Player.Tap("btnRank");
		Host.Run(1f);
		// The third button leads to the ranking-ended notice, because the event dates are past.
		TapIn("panel leaderboard and competition message box", "btnThird");
		Assert.Contains("\"The ranking for the event has ended.\"", Screen());
		TapIn("panel no close button message box", "btnPositive");

		Player.Tap("btnRegister");
		Host.Run(1f);
		Assert.Contains("\"Sign-up for the event has closed.\"", Screen());
		// The closed sign-up shows only the notice and opens no web page.
		Assert.DoesNotContain("web page:", Screen());
	}

	[Fact]
	public void SongTapDownloadsTheBundleThenPlaysIt()
	{
		ReachHome();
		// Tapping the first song thumb with no cached bundle asks to download it.
		Assert.True(Player.Tap("song thumb(Clone)"));
		Host.Run(1f);
		Assert.Contains("\"This song needs a download of 1 MB. Download now?\"", Screen());
		TapIn("panel message box", "btnPositive");
		// The download has 10 s to place song_01 in the cache.
		Assert.True(RunUntil(() => BRANELORAssetDownloader.instance.isAssetCached("song_01"), 10f));
		Host.Run(1f);
		// After the download, the thumb for song index 0 turns active.
		Assert.Equal(BD_SongThumPanel.STATE.active, Object.FindObjectsOfType<BD_SongThumPanel>().First(p => p.songIndex == 0).state);

		Player.Tap("song thumb(Clone)");
		Host.Run(1f);
		// Sing-along opens the video scene in sing-along play mode.
		TapIn("panel inform virtue message box", "btnSingAlong");
		Assert.True(RunUntil(() => Application.loadedLevelName == "level_video_player", 10f));
		Assert.Equal(BD_VideoManager.PLAY_MODE.sing_along, BD_VideoManager.instance.playMode);
	}

	[Fact]
	public void DownloadsStopAtTheLimitOrWhenDeclined()
	{
		ReachHome();
		Player.Tap("song thumb(Clone)");
		Host.Run(1f);
		TapIn("panel message box", "btnNegative");
		Host.Run(2f);
		// Declining the prompt leaves the bundle uncached.
		Assert.False(BRANELORAssetDownloader.instance.isAssetCached("song_01"));

		// With the limit set to 0, the next tap is stopped by the limit message instead of the
		// download prompt.
		PlayerPrefs.SetInt("maxSongBundleDownload", 0);
		Player.Tap("song thumb(Clone)");
		Host.Run(1f);
		Assert.Contains("\"You can keep up to 0 songs downloaded.\"", Screen());
	}

	// The data bundle gives no prices; a priced song (as the inspector could give) is bought with stars or offers the shop.
	[Fact]
	public void LockedSongIsBoughtWithStarsOrOffersTheShop()
	{
		Song song = null;
		ReachHome(() =>
		{
			// The first song is given a price of 50 and a fresh persisted unlock flag before home
			// builds its thumb.
			song = BD_LevelManager.instance.songs[0];
			song.price = 50;
			song.unlocked = new BRANELORPersistentInt { DF_KEY = "DF_SONG_UNLOCKED_1" };
		});
		int stars = BD_PlayerData.instance.star;
		// Starting below 50 stars makes the first purchase fail and offer the shop.
		Assert.True(stars < 50);
		Player.Tap("song thumb(Clone)");
		Host.Run(1f);
		TapIn("panel message box", "btnPositive");
		Assert.Contains("\"You need more stars. Open the star shop?\"", Screen());
		TapIn("panel message box", "btnPositive");
		Assert.NotNull(Box("panel star shop"));
		TapIn("panel star shop", "btnNegative");

		// Adding 100 stars covers the price: for example, 20 stars become 120 and end at 70 after
		// paying 50.
		BD_PlayerData.instance.addStar(100);
		Player.Tap("song thumb(Clone)");
		Host.Run(1f);
		TapIn("panel message box", "btnPositive");
		Assert.Equal(stars + 50, (int)BD_PlayerData.instance.star);
		// The unlock flag is set to 1 once the purchase goes through.
		Assert.Equal(1, song.unlocked.val);
		Assert.Contains("\"You can now play this song.\"", Screen());
	}
}
