// The host's table, the OS game's lobby in scene `home`: the singletons it needs (made once by name, as
// the game's SingletonLoader does), KakaoLBManager with its ranking and points panels, the badges, and
// the popups the lobby opens by path.
using UnityEngine;

public static partial class SceneTable
{
	static partial void RegisterLobby()
	{
		Host.Prefabs["UI/panel daily stamp"] = () => MessageBox("panel daily stamp", null, "Daily stamp", "", "OK", null);
		Host.Prefabs["UI/panel text notice"] = () => MessageBox("panel text notice", null, "", "", "", "Close", typeof(UIMCSTextNoticeMessageBox));
		Host.Prefabs["UI/panel gacha commander"] = () => MessageBox("panel gacha commander", null, "New commander", "", "", "Close");
		Host.Prefabs["UI/Panel z Comm Operator"] = OperatorDialog;
		Host.Prefabs["UI/player_prop_window_chars"] = () => MessageBox("player_prop_window_chars", null, "Commanders", "", null, "Close");
		Host.Prefabs["UI/panel upgrade shop"] = SkillShop;
		Host.Prefabs["UI/panel webview"] = () => WebViewBounds(MessageBox("panel webview", null, "", "", null, "Close", typeof(CyronexPlatformViewPanelController), typeof(BRANELORWebViewBounds)));
	}

	// The operator's coaching box: a face per expression and the dialogs, each with its next button.
	static GameObject OperatorDialog()
	{
		GameObject go = MessageBox("Panel z Comm Operator", null, "", "", "", null, typeof(UIMCSMessageBox), typeof(UIMCS_OpertorDialog));
		UIMCS_OpertorDialog d = go.GetComponent<UIMCS_OpertorDialog>();
		d.faces = new GameObject[] { Sprite("face_bad", go.transform, "operator_bad").gameObject, Sprite("face_good", go.transform, "operator_good").gameObject,
			Sprite("face_happy", go.transform, "operator_happy").gameObject, Sprite("face_info", go.transform, "operator_info").gameObject };
		d.dialogs = new OS_OperatorUserInteractionDialog[8];
		for (int i = 0; i < d.dialogs.Length; i++)
		{
			d.dialogs[i] = Host.Make("dialog" + i, go.transform, typeof(OS_OperatorUserInteractionDialog)).GetComponent<OS_OperatorUserInteractionDialog>();
			Button("btnOperatorNext", d.dialogs[i].transform, d.dialogs[i].gameObject, "onClickBtn", "Next");
		}
		// In the lobby the arrow points at nothing (a battle's coach sets its target).
		foreach (OS_OperatorUserInteractionDialog dialog in d.dialogs)
			Host.LeaveUnset(dialog, "arrowTarget");
		Blocker(go);
		return go;
	}

	static partial void AddLobby(BRANELORHomeController home, Transform anchor)
	{
		// The persistent managers the lobby reaches through `instance`; the sign-in plugin answers the
		// object named KakaoManager.
		SingletonLoader loader = Host.Make("SingletonLoader", typeof(SingletonLoader)).GetComponent<SingletonLoader>();
		loader.singletonGameObjects = Prefabs("OS managers", "KakaoManager");
		loader.singletonsGameObjects_Android = new GameObject[0];

		GameObject go = Host.Make("KakaoLBManager", typeof(KakaoLBManager));
		KakaoLBManager lb = go.GetComponent<KakaoLBManager>();

		UIPanel ranking = Panel("panel ranking", home.pnlContents.transform);
		RankingPanelController rc = ranking.gameObject.AddComponent<RankingPanelController>();
		// The board's title: the player's school, else the weekly ranking.
		Label("lblRankingTitle", ranking.transform, "").gameObject.AddComponent<UIMCS_RankingTitle>();
		rc.pnlYourInfo = Panel("pnlYourInfo", ranking.transform);
		rc.lbl_myPosition = Label("lbl_myPosition", rc.pnlYourInfo.transform, "");
		rc.lbl_score = Label("lbl_score", rc.pnlYourInfo.transform, "");
		rc.lbl_highscore = Label("lbl_highscore", rc.pnlYourInfo.transform, "");
		rc.lbl_level = Label("lbl_level", rc.pnlYourInfo.transform, "");
		Button("btnGameReady", ranking.transform, ranking.gameObject, "onClickGameReady", "Start");
		lb.uiPanelRanking = ranking.gameObject;

		UIPanel points = Panel("panel points", home.pnlContents.transform);
		lb.uiPanelPointPanel = points.gameObject.AddComponent<UICMS_PointPanelControl>();
		lb.uiPanelPointPanel.lblPoints = Label("lblPoints", points.transform, "");

		MessageCountControl mail = Host.Make("btnInbox", home.pnlContents.transform, typeof(BoxCollider), typeof(MessageCountControl)).GetComponent<MessageCountControl>();
		mail.badge = Sprite("badge", mail.transform, "badge_new").gameObject;
		mail.lblCount = Label("lblCount", mail.badge.transform, "");
		HeartArrivedBoxControl heart = Host.Make("btnHeart", home.pnlContents.transform, typeof(HeartArrivedBoxControl)).GetComponent<HeartArrivedBoxControl>();
		heart.badge = Sprite("badge", heart.transform, "badge_heart").gameObject;
		heart.lblCount = Label("lblCount", heart.badge.transform, "");

		// The menu strip's other buttons: the commander gacha, the commanders window, the allies, the
		// event page and the skill shop.
		Transform strip = Panel("pnlMenuStrip", home.pnlContents.transform).transform;
		Button("btnBuyNewCommander", strip, go, "onMenuStripBuyNewCommander", "New commander");
		Button("btnCommanders", strip, go, "onPlayerPropWindow_chars", "Commanders");
		Button("btnAlly", strip, go, "onMenuStripAlly", "Allies");
		Button("btnEvent", strip, go, "onMenuStripEvent", "Event");
		Button("btnSkillShop", strip, go, "onClickSkillShop", "Skill shop");

		AddLobbySocial(home, lb, anchor);
		AddLobbyShops(home, lb, anchor);
		AddLobbyAccount(home, lb, anchor);
	}

	// The lobby's panels by job, each in its own file: rankings, inbox, notices and friends; stages,
	// upgrades and shops; school, promotion, settings and services.
	static partial void AddLobbySocial(BRANELORHomeController home, KakaoLBManager lb, Transform anchor);
	static partial void AddLobbyShops(BRANELORHomeController home, KakaoLBManager lb, Transform anchor);
	static partial void AddLobbyAccount(BRANELORHomeController home, KakaoLBManager lb, Transform anchor);
}
