using System.Collections;
using System.IO;
using System.Linq;
using DrariTix;
using UnityEngine;
using Xunit;

// The song game's jobs, each reached from the start through the game's own calls.
public class SongGameTests : GameTest
{
	// The start path up to the title, where the game's data and managers live.
	static void ReachTitlePastPopups()
	{
		Player.Begin();
		Assert.True(RunUntil(() => Application.loadedLevelName == "title" && BD_PlayerData.instance != null, 30f));
		Host.Run(1f);
		while (Player.Tap("btnPositive") || Player.Tap("btnNegative"))
			Host.Run(1f);
	}

	static GameObject Active(string name)
	{
		return Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).FirstOrDefault(g => g.name == name && g.activeInHierarchy);
	}

	static string Text(string name)
	{
		return Active(name).GetComponent<UILabel>().text;
	}

	static void Load(string scene)
	{
		LoadSceneManager.LoadLevel(scene);
		Assert.True(RunUntil(() => Application.loadedLevelName == scene, 10f));
		Host.Run(1f);
	}

	// What a tap on a downloaded song does (BD_SongThumPanel.onSongSelected): the inform box, the video
	// written to the cache, then the video scene.
	static void PlaySong(int index, string mode)
	{
		BD_VideoManager videos = BD_VideoManager.instance;
		videos.StartCoroutine(videos.prepareSelectedSong(BD_LevelManager.instance.songs[index]));
		Host.Run(1f);
		Assert.True(Player.Tap(mode), Player.Screen());
		Assert.True(RunUntil(() => System.IO.File.Exists(videos.getVideoCacheFullPath(videos.song)), 10f));
		Load("level_video_player");
	}

	[Fact]
	public void VideoPlaysToTheEndAndTheResultAddsStars()
	{
		ReachTitlePastPopups();
		MediaPlayerCtrl.movieDuration = 8000;
		int stars = BD_PlayerData.instance.star;
		PlaySong(0, "btnPlayNWatch");

		Assert.Equal(MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING, Object.FindObjectOfType<MediaPlayerCtrl>().Call_GetStatus());
		Assert.True(RunUntil(() => Active("panel song music finished box(Clone)") != null, 15f));
		Host.Run(2f);
		Assert.Equal("+100", Text("lblStarDeltaCnt"));
		// 100 for the song, counted up by the box, and 100 for the first song's achievement.
		Assert.Equal(stars + 200, (int)BD_PlayerData.instance.star);
		Assert.Equal(stars + 200, EPlayerPrefs.GetInt("DF_STAR", 0));

		Assert.True(Player.Tap("btnReplay"));
		Assert.True(RunUntil(() => Application.loadedLevelName == "level_video_player" && Active("panel song music finished box(Clone)") == null, 10f));
	}

	// The video ends while the player holds the seek slider's thumb: once let go, the song still finishes.
	[Fact]
	public void AVideoThatEndsWhileItsSeekThumbIsHeldStillShowsItsResult()
	{
		ReachTitlePastPopups();
		MediaPlayerCtrl.movieDuration = 8000;
		PlaySong(0, "btnPlayNWatch");

		Assert.True(Player.Hold("thumb", 9f));
		Assert.True(RunUntil(() => Active("panel song music finished box(Clone)") != null, 5f));
	}

	[Fact]
	public void SingAlongShowsTheLyricsAndRecords()
	{
		ReachTitlePastPopups();
		MediaPlayerCtrl.movieDuration = 60000;
		PlaySong(0, "btnSingAlong");

		Assert.True(Object.FindObjectOfType<Capture>().isRunning);
		Assert.True(RunUntil(() => Text("lblLyrics").Contains("[FFFF00]Good[-]"), 10f));
		Assert.Equal("[FFFF00]Good morning sun[-]", (RunUntil(() => Text("lblLyrics").EndsWith("sun[-]"), 5f) ? Text("lblLyrics") : null));
	}

	// Taps a button of the newest open box so named.
	static void TapIn(string box, string button)
	{
		UIMCSMessageBox b = Object.FindObjectsOfType<UIMCSMessageBox>().Last(m => m.name.StartsWith(box) && m.gameObject.activeInHierarchy);
		UICamera.Notify(b.GetComponentsInChildren<Transform>().First(t => t.name == button).gameObject, "OnClick", null);
		Host.Run(1f);
	}

	// A member's sing-along (the server's check_uuid answers registered): the recording stops with the
	// song, its upload answers the link WeChat shares, then it plays in the preview and is saved.
	[Fact]
	public void SingAlongRecordingIsUploadedPreviewedAndSaved()
	{
		string www = Path.Combine(dataFolder, "www");
		foreach (string f in Directory.GetFiles(GameServer.Server.DefaultWww, "*", SearchOption.AllDirectories))
		{
			string to = Path.Combine(www, Path.GetRelativePath(GameServer.Server.DefaultWww, f));
			Directory.CreateDirectory(Path.GetDirectoryName(to));
			File.Copy(f, to);
		}
		File.WriteAllText(Path.Combine(www, "careok", "api", "check_uuid.json"),
			"{\"result\":true,\"data\":{\"member_id\":\"m42\",\"member_qq\":\"1\",\"member_wechat\":\"w1\",\"member_parent_phone\":\"1\"}}");
		StopServer();
		try
		{
			using (new GameServer.Server(www, Player.Port))
			{
				ReachTitlePastPopups();
				Player.Tap("btnStart");
				Assert.True(RunUntil(() => Application.loadedLevelName == "home" && WebviewManager.instance.isRegisterd, 10f));
				MediaPlayerCtrl.movieDuration = 5000;
				PlaySong(0, "btnSingAlong");
				Assert.NotNull(Active("pnlRecordingIndicator"));
				Assert.True(RunUntil(() => Active("panel song music finished box(Clone)") != null, 10f));
				Assert.False(Object.FindObjectOfType<Capture>().isRunning);
				Assert.StartsWith("audioFile", Path.GetFileName(BD_Recorder.instance.fullFilePath));

				Assert.True(Player.Tap("btnUploadShare"));
				Host.Run(1f);
				Assert.Contains(TextManager.GetText("RECORDING_UPLOAD_CONFIRM_BODY"), Player.Screen());
				TapIn("panel message box", "btnPositive");
				Assert.True(RunUntil(() => WebviewManager.instance.isRecordingShared, 10f));
				Host.Run(1f);
				Assert.Equal(SceneTable.Url("careok/P7K3Q"), WebviewManager.instance.getWebSongShareUrl());
				Assert.False(Active("btnUploadShare").GetComponent<UIButton>().isEnabled);
				TapIn("panel song music finished box", "btnPositive");

				Assert.True(Player.Tap("btnPreview"));
				Host.Run(1f);
				Assert.Equal("file://" + Object.FindObjectOfType<Capture>().filePullPath, BD_PreviewVideoPlayer.instance.player.m_strFileName);
				TapIn("panel video preview player", "btnNegative");
				Assert.Null(Active("preview video player(Clone)"));

				Assert.True(Player.Tap("btnSaveRecording"));
				Host.Run(1f);
				TapIn("panel message box", "btnPositive");
				Assert.Contains(TextManager.GetText("VIDEO_SAVED_ANDROID"), Player.Screen());
			}
		}
		finally
		{
			StartServer();
		}
	}

	// A short sing-along from the title, up to its result box.
	static void SingAlongToTheResult()
	{
		ReachTitlePastPopups();
		MediaPlayerCtrl.movieDuration = 3000;
		PlaySong(0, "btnSingAlong");
		Assert.True(RunUntil(() => Active("panel song music finished box(Clone)") != null, 10f));
	}

	// Sharing the game from a sing-along's result: WeChat reports the share done on a later frame, the
	// player is thanked and paid once (+200).
	[Fact]
	public void AShareFromTheSongResultPaysItsRewardOnce()
	{
		SingAlongToTheResult();
		Host.Run(2f);
		int stars = BD_PlayerData.instance.star;
		Assert.True(Player.Tap("btnShareWechat"));
		Assert.True(RunUntil(() => Player.Screen().Contains(TextManager.GetText("THANKYOU_SHARING_WECHAT_BODY")), 5f), Player.Screen());
		TapIn("panel message box", "btnPositive");
		Assert.True(RunUntil(() => Active("panel share finished box(Clone)") != null, 5f), Player.Screen());
		Host.Run(2f);
		Assert.Contains("\"+200\"", Player.Screen());
		TapIn("panel share finished box", "btnPositive");
		Host.Run(2f);
		Assert.Equal(stars + 200, (int)BD_PlayerData.instance.star);
		Assert.Null(Active("panel message box(Clone)"));
	}

	// The recording's file is there once the capture stops with the song: a save while it still
	// records fails.
	[Fact]
	public void SavingARecordingBeforeItEndsFails()
	{
		ReachTitlePastPopups();
		MediaPlayerCtrl.movieDuration = 60000;
		PlaySong(0, "btnSingAlong");
		Assert.True(Player.Tap("btnSaveRecording"));
		Host.Run(1f);
		TapIn("panel message box", "btnPositive");
		Assert.Contains(TextManager.GetText("VIDEO_SAVE_FAIL"), Player.Screen());
	}

	// The membership gate: for a device the server doesn't know, the upload offers the sign-up instead.
	[Fact]
	public void RecordingUploadOffersANonMemberTheSignUp()
	{
		SingAlongToTheResult();
		Assert.True(Player.Tap("btnUploadShare"));
		Host.Run(1f);
		Assert.Contains(TextManager.GetText("SIGN_UP_BODY_CAREOK"), Player.Screen());
		Assert.False(WebviewManager.instance.isRecordingShared);
	}

	[Fact]
	public void StageCardOpensTheRoomWhereStarsFeedTheCharacter()
	{
		ReachTitlePastPopups();
		BD_PlayerData.instance.addStar(40 - BD_PlayerData.instance.star);
		Player.Tap("btnStart");
		Assert.True(RunUntil(() => Shows("(btnStageCards)"), 20f), Player.Screen());
		Host.Run(2f);
		Assert.True(Player.Tap("btnStageCards"));
		Assert.True(RunUntil(() => Application.loadedLevelName == "level_stage_progress", 10f));
		Host.Run(2f);
		Assert.Equal("music_img_allabex_s02_on", Active("level 1").GetComponent<UISprite>().spriteName);
		Assert.True(Player.Tap("card 1"));
		Assert.True(RunUntil(() => Application.loadedLevelName == "level_room", 10f));
		Host.Run(1f);
		Assert.Equal("40", Text("lblStar"));
		Assert.Equal("0/30", Text("lblProgress"));

		// Ten stars a tap; the thirtieth reaches level 2, the character mutates and the feeding stops.
		Player.Tap("btnStarCoin");
		Host.Run(3f);
		Assert.Equal(30, (int)BD_PlayerData.instance.star);
		Assert.Equal("10/30", Text("lblProgress"));
		Player.Tap("btnStarCoin");
		Host.Run(3f);
		Player.Tap("btnStarCoin");
		Host.Run(3f);
		Assert.Equal(30, EPlayerPrefs.GetInt("DF_FEED_STARS", 0));
		Assert.Equal("2", Text("lblLevel"));
		Assert.Equal("10", Text("lblStar"));
		Assert.NotNull(Active("character level 2"));

		Player.Tap("btnBack");
		Assert.True(RunUntil(() => Application.loadedLevelName == "level_stage_progress", 10f));
	}

	[Fact]
	public void DressUpIsSavedAndPhotoTakesStickers()
	{
		ReachTitlePastPopups();
		BD_GameModeManager.instance.game_mode = BD_GameModeManager.GAME_MODE.room;
		Load("level_room");
		Host.Run(2f);
		Player.Tap("btnInventory");
		Player.Tap("tab hat");
		UIToggle hat = Object.FindObjectsOfType<BD_InventoryDBThumb>().First(c => c.thumb.spriteName == "BD_PROP_01_HAT_RABBIT").toggle;
		UICamera.Notify(hat.gameObject, "OnClick", null);
		Assert.Contains("BD_PROP_01_HAT_RABBIT", PlayerPrefs.GetString("DF_CharacterPropManager"));
		Load("level_room");
		Host.Run(2f);
		Assert.Equal(BD_CharacterPropsManager.PROPS.BD_PROP_01_HAT_RABBIT, BD_CharacterPropsManager.instance.inventoryInfo[0].hat);
		Assert.Contains("<BD_PROP_01_HAT_RABBIT>", Player.Screen());
		Assert.DoesNotContain("<allabex_hair>", Player.Screen());

		// Two stickers on the photo, the first one dragged by touch, then the photo saved.
		Assert.True(Player.Tap("btnShutter"));
		Assert.True(RunUntil(() => Active("panel edit picture(Clone)") != null, 5f));
		Host.Run(1f);
		Assert.True(System.IO.File.Exists(System.IO.Path.Combine(Application.persistentDataPath, "app_screenshot.png")));
		Assert.True(Player.Tap("sticker cell(Clone)"));
		Assert.True(Player.Tap("sticker cell(Clone)"));
		BD_Sticker[] stickers = Object.FindObjectsOfType<BD_Sticker>();
		Assert.Equal(2, stickers.Length);
		Camera cam = UICamera.mainCamera;
		Vector3 at = cam.WorldToScreenPoint(stickers[0].transform.position);
		Gesture.RaiseTouchDown(new Vector2(at.x, at.y));
		Gesture.RaiseDragging(new DragInfo(new Vector2(at.x + 120f, at.y + 60f)));
		Gesture.RaiseTouchUp(new Vector2(at.x + 120f, at.y + 60f));
		Assert.Equal(at + new Vector3(120f, 60f, 0f), cam.WorldToScreenPoint(stickers[0].transform.position));
		Assert.True(Player.Tap("btnSave"));
		TapIn("panel message box", "btnPositive");
		Assert.Contains(TextManager.GetText("Photo is saved to your photo album"), Player.Screen());
	}

	// A sticker let go elsewhere on the photo stays; let go on the bin, at the screen's bottom right, it
	// is thrown away and the other stays. Each shows on the photo and in its cell.
	[Fact]
	public void AStickerLetGoOnTheBinIsThrownAway()
	{
		ReachTitlePastPopups();
		BD_GameModeManager.instance.game_mode = BD_GameModeManager.GAME_MODE.room;
		Load("level_room");
		Assert.True(Player.Tap("btnShutter"));
		Assert.True(RunUntil(() => Active("panel edit picture(Clone)") != null, 5f));
		Host.Run(1f);
		Assert.True(Player.Tap("sticker cell(Clone)"));
		Assert.True(Player.Tap("sticker cell(Clone)", 2));
		BD_Sticker star = Object.FindObjectsOfType<BD_Sticker>().Single(s => s.GetComponent<UISprite>().spriteName == "sticker_star_1");
		Vector3 at = UICamera.mainCamera.WorldToScreenPoint(star.transform.position);
		Player.Execute(System.FormattableString.Invariant($"drag {at.x} {at.y} {at.x + 120f} {at.y + 60f}"));
		Assert.Equal(2, Player.Screen().Split("<sticker_star_1>").Length - 1);
		Player.Execute(System.FormattableString.Invariant($"drag {at.x + 120f} {at.y + 60f} 1200 80"));
		Assert.Equal(1, Player.Screen().Split("<sticker_star_1>").Length - 1);
		Assert.Equal(2, Player.Screen().Split("<sticker_heart_1>").Length - 1);
	}

	// The gate answers only to a hold through its three bars; letting go early closes it.
	[Fact]
	public void ParentalGateOpensItsTargetOnlyAfterTheHold()
	{
		ReachTitlePastPopups();
		Load("level_room");
		GameObject button = Active("btnContactCS");
		UICamera.Notify(button, "OnPress", true);
		Host.Run(1.5f);
		UICamera.Notify(button, "OnPress", false);
		Host.Run(1f);
		Assert.Null(Active("panel parental gate(Clone)"));
		Assert.DoesNotContain(TextManager.GetText("CONFIRM_CONTACT_CS_TITLE"), Player.Screen());

		UICamera.Notify(button, "OnPress", true);
		Host.Run(4f);
		UICamera.Notify(button, "OnPress", false);
		Assert.Contains(TextManager.GetText("CONFIRM_CONTACT_CS_TITLE"), Player.Screen());
		Assert.Null(Active("panel parental gate(Clone)"));
	}

	// The room's mini-game button: pick a character and a level, whack moles by touch until time is up;
	// the score opens the second character, who is then picked by a tap on its platform and played.
	[Fact]
	public void MiniGameRunsFromCharacterSelectToTheResult()
	{
		ReachTitlePastPopups();
		Load("level_room");
		Assert.True(Player.Tap("btnMiniGame"));
		Assert.True(RunUntil(() => Application.loadedLevelName == "level_character_select", 10f));
		Host.Run(1f);
		Assert.Equal(2, Object.FindObjectsOfType<BD_CharacterPlatform>().Length);
		Assert.True(Player.Tap("btnPlay"));
		Host.Run(1f);
		Assert.True(Player.Tap("btneasy"));
		Assert.True(RunUntil(() => Application.loadedLevelName == "level_whack_a_mole", 10f));
		Assert.Equal(BD_LevelManager.DIFFICULITY.easy, BD_LevelManager.instance.difficulty);

		// Touches on the nine holes, three rows of three on the screen, until the game ends.
		for (int i = 0; !Shows("Bodhi is unlocked") && i < 300; i++)
		{
			Gesture.RaiseTouchDown(new Vector2(424 + i % 3 * 216, 144 + i / 3 % 3 * 216));
			Host.Run(0.1f);
		}
		Assert.True(BDGameController.instance.score >= 5);
		Assert.Equal(BDGameController.instance.score.ToString(), Text("lblKillCnt"));
		Assert.Equal("00:00.00", Text("lblTime"));
		Player.Tap("btnPositive");
		Assert.True(RunUntil(() => Active("panel game result(Clone)") != null, 5f));
		// The pause box's Title leaves the mini-game, time running again.
		Input.SetKeyDownForOneFrame(KeyCode.Escape);
		Host.Run(1f);
		Assert.True(Player.Tap("btnGoToTitle"));
		Assert.True(RunUntil(() => Application.loadedLevelName == "title", 10f));
		Assert.Equal(1f, Time.timeScale);
		Host.Run(2f);

		Load("level_character_select");
		Assert.True(Player.Tap("cell_01"));
		Assert.Equal(1, BD_CharacterManager.instance.activeCharacterIndex);
		// Played with him, the friend moles are his.
		Assert.True(Player.Tap("btnPlay"));
		Host.Run(1f);
		Assert.True(Player.Tap("btneasy"));
		Assert.True(RunUntil(() => Shows("<mole_bodhi>"), 30f), Player.Screen());
	}
}
