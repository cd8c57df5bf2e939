// The host's table, scene `splash`: the logos and the data download (StartSceneController), the managers
// it makes once for the whole run, and the data prefab that the download fills.
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using DrariTix;
using UnityEngine;

public static partial class SceneTable
{
	// What the splash instantiates once and keeps (each one is DontDestroyOnLoad): what the later
	// scenes reach through `instance`.
	static readonly string[] firstLoadPrefabs = {
		"LoadSceneManager",
		"BRANELORServerUtil",
		"KKHomeManager",
		"BRANELORAssetDownloader",
		"BD_VideoManager",
		"WebviewManager",
		"AudioController",
	};

	static void RegisterSplash()
	{
		Host.Scenes["splash"] = Splash;

		Host.Prefabs["LoadSceneManager"] = LoadSceneManagerPrefab;
		Host.Prefabs["SceneLoadingEffector"] = () => SceneLoadingEffectorPrefab("SceneLoadingEffector");
		Host.Prefabs["BRANELORServerUtil"] = ServerUtilPrefab;
		Host.Prefabs["KKHomeManager"] = KKHomeManagerPrefab;
		Host.Prefabs["BRANELORAssetDownloader"] = AssetDownloaderPrefab;
		Host.Prefabs["BD_VideoManager"] = () => Host.Make("BD_VideoManager", typeof(BD_VideoManager));
		Host.Prefabs["WebviewManager"] = WebviewManagerPrefab;
		Host.Prefabs["AudioController"] = () => Host.Make("AudioController", typeof(AudioController), typeof(BRANELORAudioManager));

		// Loaded by name: the splash writes the downloaded lists onto it; the title makes the copy.
		Host.Prefabs["BDGameData_careok"] = GameDataPrefab;
		// Named by the data bundle (thumbnail.prefab): the atlas of the song thumbnails.
		Host.Prefabs["thumbnail"] = () => Host.Make("thumbnail", typeof(UIAtlas));
	}

	static void Splash()
	{
		// Sets the secured prefs' key before anything reads or writes them.
		Host.Make("BRANELORLoadFirst", typeof(BRANELORLoadFirst));
		Transform anchor = UIRoot();
		UIPanel kakao = Panel("panelKakao", anchor);
		Sprite("logo", kakao.transform, "logo_kakao");
		UIPanel publisher1 = Panel("panelPublisher_1", anchor);
		Sprite("logo", publisher1.transform, "logo_publisher");
		UIPanel publisher2 = Panel("panelPublisher_2", anchor);
		Sprite("logo", publisher2.transform, "logo_developer");
		UIPanel loading = Panel("panelLoading", anchor);
		Sprite("loading", loading.transform, "loading_bar");
		Label("lblLoading", loading.transform, "Loading...");

		GameObject go = Host.Make("StartSceneController", typeof(StartSceneController), typeof(AudioSource));
		StartSceneController c = go.GetComponent<StartSceneController>();
		c.panelKakao = kakao;
		c.panelPublisher_1 = publisher1;
		c.panelPublisher_2 = publisher2;
		c.panelLoading = loading;
		c.splash_audio = go.GetComponent<AudioSource>();
		c.infoJsonURL = Url("info.json");
		c.titleScene = "title";
		// Opened instead of the title while OS_GameUtil.shouldStartTutorial holds (on a first start).
		c.tutorialScene = "level_tutorial";
		c.firstLoadPrefabs = Prefabs(firstLoadPrefabs);
	}

	static GameObject LoadSceneManagerPrefab()
	{
		GameObject go = Host.Make("LoadSceneManager", typeof(LoadSceneManager));
		LoadSceneManager m = go.GetComponent<LoadSceneManager>();
		m.loadingSceneEffectorPrefab = Host.LoadPrefab("SceneLoadingEffector");
		m.vsLoadingSceneEffectorPrefab = Host.LoadPrefab("VSSceneLoadingEffector");
		return go;
	}

	// The cover that slides over the screen while a scene loads.
	static GameObject SceneLoadingEffectorPrefab(string name)
	{
		GameObject go = Host.Make(name, typeof(SceneLoadingEffector), typeof(Animator));
		SceneLoadingEffector e = go.GetComponent<SceneLoadingEffector>();
		e.anim = go.GetComponent<Animator>();
		UIPanel root = Panel("rootPanel", go.transform);
		Sprite("cover", root.transform, "loading_cutin");
		e.rootPanel = root.gameObject;
		e.textContainer = Panel("textContainer", go.transform);
		e.lblTextLoadingNotice = Label("lblTextLoadingNotice", e.textContainer.transform, "");
		return go;
	}

	static GameObject ServerUtilPrefab()
	{
		GameObject go = Host.Make("BRANELORServerUtil", typeof(BRANELORServerUtil));
		// The quit prompt it carries, switched off until the back button asks for it.
		go.GetComponent<BRANELORServerUtil>().exitConfirmMessagebox = KeptBox("exitConfirmMessagebox", go.transform, "Quit", "Cancel");
		return go;
	}

	static GameObject KKHomeManagerPrefab()
	{
		GameObject go = Host.Make("KKHomeManager", typeof(KKHomeManager));
		go.GetComponent<KKHomeManager>().suggestOtherGame = KeptBox("suggestOtherGame", go.transform, "OK", "Close");
		// The star packs as the store sells them: the in-game product, its store id and its price until the store answers.
		KKHomeManager m = go.GetComponent<KKHomeManager>();
		m.iapEnabled = true;
		m.product_ids_info = new BD_ProductIdInfo {
			product_ingame_id = new List<string> { "COIN_10000", "COIN_25000", "COIN_70000", "COIN_200000" },
			product_ids_android = new List<string> { "goldbar_01", "goldbar_02", "goldbar_03", "goldbar_04" },
			default_price_usd = new List<string> { "$0.99", "$1.99", "$4.99", "$9.99" },
			product_price_received = new List<string> { "", "", "", "" } };
		return go;
	}

	// A message box a manager carries in its own hierarchy, switched off until it is used.
	static UIMCSMessageBox KeptBox(string name, Transform parent, string positive, string negative)
	{
		GameObject box = MessageBox(name, parent, "", "", positive, negative);
		box.GetComponent<UIMCSMessageBox>().rootFixed = true;
		Host.SetInactive(box);
		return box.GetComponent<UIMCSMessageBox>();
	}

	static GameObject AssetDownloaderPrefab()
	{
		GameObject go = Host.Make("BRANELORAssetDownloader", typeof(BRANELORAssetDownloader));
		BRANELORAssetDownloader d = go.GetComponent<BRANELORAssetDownloader>();
		d.live = new BRANELORAssetUrlInfo { server = "localhost:" + Player.Port, asset_base_url = "" };
		d.dev = new BRANELORAssetUrlInfo { server = "localhost:" + Player.Port, asset_base_url = "" };
		return go;
	}

	static GameObject WebviewManagerPrefab()
	{
		GameObject go = Host.Make("WebviewManager", typeof(WebviewManager), typeof(BD_User));
		go.GetComponent<WebviewManager>().server = "localhost:" + Player.Port;
		// The member's id the membership check writes and the recording's upload names its file with.
		go.GetComponent<BD_User>()._userinfo = new BRANELORPersistentString { DF_KEY = "DF_BD_USER_INFO" };
		return go;
	}

	// The game's data and its player: the four lists the splash fills from the data bundle, the daily
	// reward table, the character picked for the mole game, and the managers the title and home reach
	// through `instance`. BD_GameData keeps it across scenes. BD_PlayerData wakes last, as it may ask
	// the achievements.
	static GameObject GameDataPrefab()
	{
		GameObject go = Host.Make("BDGameData_careok",
			typeof(BD_GameData), typeof(BD_LevelManager), typeof(BD_DailyQuestManager), typeof(BD_AchievementManager),
			typeof(BD_TrophyManager), typeof(BD_DailyLoginRewardManager), typeof(BDPopupManager), typeof(BD_GameModeManager),
			typeof(BD_RequestDevicePermission), typeof(BD_PlayerController), typeof(BD_PlayerData));

		BD_DailyQuestManager quests = go.GetComponent<BD_DailyQuestManager>();
		quests.todayPickedCnt = new BRANELORDailyPersistentInt { DF_KEY = "DF_TODAY_PICKED_QUEST_CNT" };
		quests.pickedQuestIndex = new List<BRANELORPersistentInt>();
		for (int i = 0; i < 3; i++)
			quests.pickedQuestIndex.Add(new BRANELORPersistentInt { DF_KEY = "DF_PICKED_QUEST_INDEX_" + i });

		BD_DailyLoginRewardManager rewards = go.GetComponent<BD_DailyLoginRewardManager>();
		rewards.dailyLoginInfos = new List<BD_DailyLoginRewardInfo>();
		int[] stars = { 10, 20, 30, 40, 50, 60, 100 };
		for (int day = 1; day <= stars.Length; day++)
			rewards.dailyLoginInfos.Add(new BD_DailyLoginRewardInfo { daySeq = day, starRewardCnt = stars[day - 1] });

		go.GetComponent<BD_RequestDevicePermission>().permissionChecked = new BRANELORPersistentInt { DF_KEY = "DF_PERMISSION_CHECKED" };

		BD_PlayerData player = go.GetComponent<BD_PlayerData>();
		player.starLevels = new List<ObscuredInt> { 0, 30, 80, 150, 250, 400 };
		player.attendanceMaxMinutes = 24 * 60;
		player.attendanceSequel = new BRANELORPersistentInt { DF_KEY = "DF_ATTENDANCE_SEQUEL" };
		player.ShareRewardCnt = 200;
		player.maxCollectableStarPerDayBySharing = 600;
		return go;
	}
}
