// The host's table, scene `title`: TitleSceneController with its buttons, and the popups it opens once a
// session (ad page, welcome, daily login reward, event intro) and from its buttons (settings, photo).
using System;
using UnityEngine;

public static partial class SceneTable
{
	static void RegisterTitle()
	{
		Host.Scenes["title"] = Title;

		// The membership pages, from home and from the photo upload that reopens the profile.
		Host.Prefabs["UI/panel webview notice"] = () => MessageBox("panel webview notice", null, "Notice", "", "OK", "Close",
			typeof(NoticePanelController), typeof(BRANELORWebViewBounds));
		Host.Prefabs["UI/panel welcome box"] = WelcomeBox;
		Host.Prefabs["UI/panel Daily Login Reward"] = DailyLoginRewardBox;
		Host.Prefabs["UI/panel event introduction message box"] = EventIntroductionBox;
		Host.Prefabs["UI/panel event detail message box"] = () => MessageBox("panel event detail message box", null,
			"Event", "Sing a song every day and collect stars.", "OK", "Back");
		Host.Prefabs["UI/panel competition detail message box"] = () => MessageBox("panel competition detail message box", null,
			"Competition", "Record a song, share it and win a prize.", "OK", "Back");
		Host.Prefabs["UI/panel settings (bgm_sfx)"] = SettingsBox;
		Host.Prefabs["UI/panel profile photo upload box"] = ProfilePhotoUploadBox;
	}

	static void Title()
	{
		Transform anchor = UIRoot();
		GameObject go = Host.Make("TitleSceneController", typeof(TitleSceneController), typeof(BD_AdPopup));
		// Its Awake makes the game's data objects from the prefab the splash has filled.
		go.GetComponent<TitleSceneController>().singletonLoaderPerfab = Host.LoadPrefab("BDGameData_careok");
		// Any value turns the scene's music on (UIMCSBaseWin.Start); empty stops it.
		go.GetComponent<TitleSceneController>().sceneBGM = "bgm_stage";
		go.GetComponent<BD_AdPopup>().popup_behavior = BD_AdPopup.POPUP_BEHAVIOR.once_a_day;

		UIPanel panel = Panel("panel title", anchor);
		Sprite("logo", panel.transform, "title_logo");
		Button("btnStart", panel.transform, go, "onClickStart", "Start");
		Button("btnOption", panel.transform, go, "onClickOption", "Settings");
		Button("btnProfile", panel.transform, go, "coProfileImageSetup", "Profile photo");
	}

	static GameObject WelcomeBox()
	{
		GameObject root = MessageBox("panel welcome box", null, "Welcome!", "Sing along every day and collect stars for your friend.", "OK", null,
			typeof(BDWelcomeMessageBox));
		GameObject character = Host.Make("character", root.transform, typeof(Animator));
		Sprite("sprite", character.transform, "welcome_character");
		root.GetComponent<BDWelcomeMessageBox>().charAnimator = character.GetComponent<Animator>();
		return root;
	}

	// The box with one cell per day of the week; the cells follow the days in child order.
	static GameObject DailyLoginRewardBox()
	{
		GameObject root = MessageBox("panel Daily Login Reward", null, "Daily Login Reward", "Come back every day for more stars.", "OK", null,
			typeof(UIMCSMessageBox), typeof(BD_DailyLoginRewardBox));
		for (int day = 1; day <= 7; day++)
		{
			GameObject go = Host.Make("cell day " + day, root.transform, typeof(BD_DialyRewardCell));
			BD_DialyRewardCell cell = go.GetComponent<BD_DialyRewardCell>();
			cell.lblDay = Label("lblDay", go.transform, "");
			cell.lblReward = Label("lblReward", go.transform, "");
			cell.spriteChecked = Sprite("spriteChecked", go.transform, "stamp_checked");
			cell.lblRemaining = Label("lblRemaining", go.transform, "");
		}
		return root;
	}

	// Positive opens the event detail, the third button the competition detail, negative closes.
	static GameObject EventIntroductionBox()
	{
		GameObject root = MessageBox("panel event introduction message box", null,
			"Event", "Join this month's event and singing competition!", "Event", "Close");
		Button("btnThird", root.transform, root, "onClickBtnThird", "Competition");
		return root;
	}

	static GameObject SettingsBox()
	{
		GameObject root = MessageBox("panel settings (bgm_sfx)", null, "Settings", "", "OK", null,
			typeof(UIMCSMessageBox), typeof(SettingsPanelController));
		SettingsPanelController settings = root.GetComponent<SettingsPanelController>();
		settings.sliderBGM = Slider("sliderBGM", root.transform, settings, "setBGMVolume", "Music");
		settings.sliderEffect = Slider("sliderEffect", root.transform, settings, "setEffectVolume", "Effects");
		settings.sliderVoice = Slider("sliderVoice", root.transform, settings, "setVoiceVolume", "Voice");
		return root;
	}

	static UISlider Slider(string name, Transform parent, MonoBehaviour target, string method, string caption)
	{
		GameObject go = Host.Make(name, parent, typeof(BoxCollider), typeof(UISlider));
		UISlider slider = go.GetComponent<UISlider>();
		slider.onChange.Add(new EventDelegate(target, method));
		slider.thumb = Sprite("thumb", go.transform, "slider_thumb").transform;
		Label("Label", go.transform, caption);
		return slider;
	}

	// Three ready-made icons and a photo from the album; the caption buttons come from setText.
	static GameObject ProfilePhotoUploadBox()
	{
		GameObject root = MessageBox("panel profile photo upload box", null, "", "", "", "");
		for (int i = 1; i <= 3; i++)
		{
			GameObject icon = Host.Make("btnIcon" + i, root.transform, typeof(BoxCollider), typeof(BDIconUploadButton));
			Sprite("icon", icon.transform, "profile_icon_0" + i);
		}
		GameObject album = Host.Make("btnAlbum", root.transform, typeof(BoxCollider), typeof(BDPhotoUploadButton));
		album.GetComponent<BDPhotoUploadButton>().cache_file_name = "profile_photo.png";
		Label("Label", album.transform, "Choose from album");
		return root;
	}
}
