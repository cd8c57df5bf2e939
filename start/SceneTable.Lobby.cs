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
	}
}
