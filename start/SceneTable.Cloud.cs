// The host's table, the AllabexCloud client in scene `home`: its services (one object, kept across scenes),
// the account panel (auto-login, sign in, sign up, log out; the leaderboard once signed in) and its popups.
using System;
using PriveNia;
using UnityEngine;

public static partial class SceneTable
{
	// The cloud's address: the server stand-in, whose answers for the cloud's calls are under www/cloud.
	public static readonly string CloudApplication = "localhost:" + Player.Port + "/cloud";

	/// <summary>
	/// Reads the "home" entry already in the table, so it has to run after that scene is
	/// registered; the other entries are prefab builders that run each time their key is loaded.
	/// </summary>
	static void RegisterCloud()
	{
		// The earlier builder is captured before the entry is replaced, so the new "home" first
		// builds the original scene and then adds the cloud on top; assigning without the capture
		// would drop the home scene.
		Action home = Host.Scenes["home"];
		Host.Scenes["home"] = () => { home(); AddCloud(); };

		// The shared box leaves title and body empty, unlike the fixed-text popups below.
		Host.Prefabs["UI/Panel Allabex Cloud Messagebox"] = () => MessageBox("Panel Allabex Cloud Messagebox", null, "", "", "OK", "Cancel");
		Host.Prefabs["UI/Panel Allabex Cloud signup complete"] = () => MessageBox("Panel Allabex Cloud signup complete", null,
			"Allabex Cloud", "We sent you an email. Open its link to confirm your address.", "OK", null);
		Host.Prefabs["UI/Panel Allabex Cloud signup resend email"] = () => MessageBox("Panel Allabex Cloud signup resend email", null,
			"Allabex Cloud", "Your email address is not confirmed yet. Send the confirmation email again?", "Send", "Later");
		Host.Prefabs["UI/Panel Allabex Cloud Signup Prompt"] = () => MessageBox("Panel Allabex Cloud Signup Prompt", null,
			"Allabex Cloud", "Sign in to put your score on the leaderboard. It will be sent when you sign in.", "OK", null);
		Host.Prefabs["UI/Panel Allabex Cloud confirm logout"] = () => MessageBox("Panel Allabex Cloud confirm logout", null,
			"Allabex Cloud", "Log out?", "Yes", "No");
		// The form has no fields: its body names AllabexCloud.signupUrl as read when the prefab is
		// built, and only Close is offered.
		Host.Prefabs["UI/Panel Allabex Cloud Signup form"] = () => MessageBox("Panel Allabex Cloud Signup form", null,
			"Allabex Cloud", "Sign up at " + AllabexCloud.signupUrl, null, "Close");
		// These builders chain through Host.LoadPrefab: the leaderboard window loads the grid key,
		// and the grid loads the cell key.
		Host.Prefabs["UI/Panel Allabex Cloud SignIn"] = CloudSignInBox;
		Host.Prefabs["UI/Panel Allabex Cloud FindPassword"] = CloudFindPasswordBox;
		Host.Prefabs["UI/Panel Allabex Cloud Leaderboard Window"] = CloudLeaderboardBox;
		Host.Prefabs["allabex cloud leaderboard grid"] = CloudLeaderboardGrid;
		Host.Prefabs["allabex cloud leaderboard cell"] = CloudLeaderboardCell;
	}

	static void AddCloud()
	{
		// The services stand once: the first home's object is kept (AllabexCloud keeps it on load).
		if (AllabexCloud.instance == null)
		{
			// All seven cloud components sit on this one object, so they share its lifetime across
			// scenes.
			GameObject services = Host.Make("AllabexCloud", typeof(AllabexCloud), typeof(AllabexCloudUIManager), typeof(AllabexCloudUtil),
				typeof(AllabexCloudEvent), typeof(AllabexCloudUser), typeof(AllabexCloudSavedLoginInfo), typeof(AllabexCloudLeaderboardManager));
			// The live server info points at CloudApplication, the local address built from
			// Player.Port.
			services.GetComponent<AllabexCloud>().live = new AllabexCloudServerInfo { base_application = CloudApplication, app_key = "allabex-app-key", app_id = "careok" };
			AllabexCloudSavedLoginInfo saved = services.GetComponent<AllabexCloudSavedLoginInfo>();
			// The saved ID, password and auto-login flag persist under these three DF_KEY names;
			// renaming a key leaves any value saved under the old one unread.
			saved.savedID = new BRANELORPersistentString { DF_KEY = "DF_ALLABEX_CLOUD_ID" };
			saved.savedPasswd = new BRANELORPersistentString { DF_KEY = "DF_ALLABEX_CLOUD_PASSWD" };
			saved.isAutoLogin = new BRANELORPersistentInt { DF_KEY = "DF_ALLABEX_CLOUD_AUTO_LOGIN" };
			// One board is listed, which ties the game_high_score attribute to its leaderboard
			// name.
			services.GetComponent<AllabexCloudLeaderboardManager>().leaderboardLists = new System.Collections.Generic.List<LeaderboardInfo> {
				new LeaderboardInfo { attr = "game_high_score", leaderboardName = "ALLABEX_CLOUD_LEADERBOARD_HIGH_SCORE" },
			};
		}

		// The account panel: signed out it offers sign in and sign up, signed in the name, the leaderboard
		// and log out. It signs in by itself with a saved login.
		Transform contents = GameObject.Find("pnlContents").transform;
		// Home must hold an active object named pnlContents; GameObject.Find returns null
		// otherwise, and the .transform access then throws.
		GameObject go = Host.Make("panel allabex cloud", contents, typeof(UIPanel), typeof(UIMCSMessageBox), typeof(AllabexCloudLoginBox), typeof(AllabexCloudLeaderboardParent));
		go.GetComponent<UIMCSMessageBox>().rootFixed = true;
		go.GetComponent<UIMCSMessageBox>().ignoreBackButton = true;
		AllabexCloudLeaderboardParent parent = go.GetComponent<AllabexCloudLeaderboardParent>();
		AllabexCloudLoginBox box = go.GetComponent<AllabexCloudLoginBox>();
		box.loginAutomatically = true;
		// The chained assignment gives both components the same object, so the login box and the
		// leaderboard parent show and hide one shared signed-out panel.
		box.pnlNotLogin = parent.pnlLogin = Panel("pnlLogin", go.transform);
		Button("btnCloudLogin", parent.pnlLogin.transform, go, "OnClickLogin", "Allabex Cloud sign in");
		Button("btnCloudSignup", parent.pnlLogin.transform, go, "OnClickSignup", "Sign up");
		// The signed-out case above applies here too: the signed-in panel is likewise one object
		// shared by both components.
		box.pnlLoggedIn = parent.pnlLeaderboard = Panel("pnlLeaderboard", go.transform);
		box.lblName = Label("lblName", parent.pnlLeaderboard.transform, "");
		GameObject board = Button("btnCloudLeaderboard", parent.pnlLeaderboard.transform, null, "onClickOpenLeaderboard", "Leaderboard").gameObject;
		board.AddComponent<AllabexCloudLeaderBoardButton>();
		Button("btnCloudLogout", parent.pnlLeaderboard.transform, go, "onClickAllabexCloudLogout", "Log out");
		UIMCSMessageBox panel = go.GetComponent<UIMCSMessageBox>();
		panel.pnlMessageBox = go.GetComponent<UIPanel>();
		// One label serves as both title and body, so whichever text is set last is the one shown.
		panel.lblTitle = panel.lblBody = Label("lblTitle", go.transform, "Allabex Cloud");
		// Found by the child names given at 601 and 607; transform.Find looks only at direct
		// children, so each button must stay directly under its panel and keep its name.
		panel.btnPositive = parent.pnlLogin.transform.Find("btnCloudLogin").GetComponent<UIButton>();
		panel.btnNegative = parent.pnlLeaderboard.transform.Find("btnCloudLogout").GetComponent<UIButton>();
	}

	static GameObject CloudSignInBox()
	{
		// Only the Close button is passed to the box; sign-in is a separate button stored in
		// btnLogin below.
		GameObject root = MessageBox("Panel Allabex Cloud SignIn", null, "Allabex Cloud", "", null, "Close", typeof(UIMCSMessageBox), typeof(AllabexCloudSignIn));
		AllabexCloudSignIn signIn = root.GetComponent<AllabexCloudSignIn>();
		signIn.name = CloudInput("inputName", root.transform);
		signIn.passwd = CloudInput("inputPassword", root.transform);
		// The BoxCollider lets NGUI deliver touches to the toggle.
		signIn.autoLogin = Host.Make("tglAutoLogin", root.transform, typeof(BoxCollider), typeof(UIToggle)).GetComponent<UIToggle>();
		Label("Label", signIn.autoLogin.transform, "Sign in automatically");
		// Only the sign-in button is kept on the component; the password and sign-up buttons just
		// send their messages to the root.
		signIn.btnLogin = Button("btnLogin", root.transform, root, "onClickLogin", "Sign in");
		Button("btnFindPassword", root.transform, root, "onClickFindPassword", "Forgot password?");
		Button("btnSignup", root.transform, root, "OnClickSignup", "Sign up");
		return root;
	}

	static GameObject CloudFindPasswordBox()
	{
		GameObject root = MessageBox("Panel Allabex Cloud FindPassword", null, "Allabex Cloud", "Your ID:", null, "Close", typeof(UIMCSMessageBox), typeof(AllabexCloudFindPassword));
		AllabexCloudFindPassword find = root.GetComponent<AllabexCloudFindPassword>();
		find.name = CloudInput("inputFindName", root.transform);
		find.btnFind = Button("btnFind", root.transform, root, "onClickFind", "Send");
		return root;
	}

	static UIInput CloudInput(string name, Transform parent)
	{
		// The collider makes the field touchable, and the child label is where NGUI draws the
		// typed text.
		UIInput input = Host.Make(name, parent, typeof(BoxCollider), typeof(UIInput)).GetComponent<UIInput>();
		input.label = Label("Label", input.transform, "");
		return input;
	}

	// The leaderboard: the box is the panel, its list pages of ten rows, and the no-ranking note.
	static GameObject CloudLeaderboardBox()
	{
		GameObject root = MessageBox("Panel Allabex Cloud Leaderboard Window", null, "", "", null, "Close", typeof(AllabexCloudLeaderBoardPanel));
		AllabexCloudLeaderBoardPanel panel = root.GetComponent<AllabexCloudLeaderBoardPanel>();
		GameObject list = Host.Make("scrollPanel", root.transform, typeof(UIPanel), typeof(UIScrollView), typeof(UIMCSScrollPanelAllabexCloudLeaderboard));
		UIMCSScrollPanelAllabexCloudLeaderboard scroll = list.GetComponent<UIMCSScrollPanelAllabexCloudLeaderboard>();
		scroll.BRANELORReusableGridPrefab = Host.LoadPrefab("allabex cloud leaderboard grid");
		// One grid holds 10 rows of 100, so it spans 1000 units, twice the 5 visible rows (500
		// units).
		scroll.CELL_MAX_NUM_IN_GRID = 10;
		scroll.cellHeight = 100f;
		scroll.kNumRowInVisibleArea = 5;
		// A spinner is shown on this panel while the list loads.
		scroll.loadingPanel = Panel("loadingPanel", root.transform);
		Sprite("spinner", scroll.loadingPanel.transform, "loading_spinner");
		panel.scrollPanel = scroll;
		panel.pnlNoRankingInfo = Panel("pnlNoRankingInfo", root.transform);
		Label("Label", panel.pnlNoRankingInfo.transform, "No ranking yet.");
		return root;
	}

	static GameObject CloudLeaderboardGrid()
	{
		GameObject go = Host.Make("allabex cloud leaderboard grid", typeof(UIGrid), typeof(UIMCSGridAllabexCloudLeaderboard));
		go.GetComponent<UIMCSGridAllabexCloudLeaderboard>().cellPrefab = Host.LoadPrefab("allabex cloud leaderboard cell");
		// Kept at the same 100 as the scroll panel's cellHeight in CloudLeaderboardBox, so a
		// grid's 10 rows span the 1000 units that paging assumes.
		go.GetComponent<UIGrid>().cellHeight = 100f;
		return go;
	}

	static GameObject CloudLeaderboardCell()
	{
		GameObject go = Host.Make("allabex cloud leaderboard cell", typeof(BoxCollider), typeof(UIButtonMessage), typeof(AllabexCloudLeaderboardCell));
		AllabexCloudLeaderboardCell cell = go.GetComponent<AllabexCloudLeaderboardCell>();
		// Both the background and the contents carry UIDragScrollView, so a drag that starts on
		// any part of a cell scrolls the list.
		cell.panelBG = Host.Make("panelBG", go.transform, typeof(UIDragScrollView)).GetComponent<UIDragScrollView>();
		cell.bgMine = Sprite("bgMine", cell.panelBG.transform, "cell_bg_mine");
		cell.panelContents = Host.Make("panelContents", go.transform, typeof(UIDragScrollView)).GetComponent<UIDragScrollView>();
		cell.lblRanking = Label("lblRanking", cell.panelContents.transform, "");
		cell.rankingBadge = Sprite("rankingBadge", cell.panelContents.transform, "");
		cell.lblName = Label("lblName", cell.panelContents.transform, "");
		cell.lblScore = Label("lblScore", cell.panelContents.transform, "");
		// The pattern has a single {0} placeholder for the medal sprite's name.
		cell.medalSpriteName = "medal_{0}";
		return go;
	}
}
