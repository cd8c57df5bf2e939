// The host's table, scene `home`: BRANELORHomeController with its panels and the song list, one cell per
// song of BD_LevelManager.
using UnityEngine;

public static partial class SceneTable
{
	static void RegisterHome()
	{
		Host.Scenes["home"] = Home;
		// The song list's cell (an inspector reference, not loaded by path).
		Host.Prefabs["song thumb"] = SongThumbCell;
		RegisterHomePanels();
	}

	static void Home()
	{
		Transform anchor = UIRoot();
		GameObject go = Host.Make("BRANELORHomeController", typeof(BRANELORHomeController));
		BRANELORHomeController home = go.GetComponent<BRANELORHomeController>();
		// Its own Awake does not make it; the data made at the title lives on.
		home.singletonLoaderPerfab = Host.LoadPrefab("BDGameData_careok");

		home.pnlContents = Panel("pnlContents", anchor);
		Sprite("background", home.pnlContents.transform, "home_background");
		Button("btnStageCards", home.pnlContents.transform, go, "openInventory", "Stage cards");
		GameObject list = Host.Make("song list", home.pnlContents.transform, typeof(BDSongListPanel));
		BDSongListPanel songs = list.GetComponent<BDSongListPanel>();
		songs.songThumbCell = Host.LoadPrefab("song thumb");
		songs.grid = Host.Make("grid", list.transform, typeof(UIGrid)).GetComponent<UIGrid>();
		songs.grid.arrangement = UIGrid.Arrangement.Horizontal;
		songs.grid.cellWidth = 240f;

		home.pnlLoading = Panel("pnlLoading", anchor);
		Sprite("spinner", home.pnlLoading.transform, "loading_spinner");
		Host.SetInactive(home.pnlLoading.gameObject);
		home.pnlLoadingWaitPurchasing = Panel("pnlLoadingWaitPurchasing", anchor);
		Sprite("spinner", home.pnlLoadingWaitPurchasing.transform, "loading_spinner");
		Host.SetInactive(home.pnlLoadingWaitPurchasing.gameObject);

		// The terms box it keeps, switched off until asked for.
		GameObject eula = MessageBox("eulabox", go.transform, "Terms of use", "", "Agree", "Cancel",
			typeof(EULAPanelController), typeof(BRANELORWebViewBounds));
		eula.GetComponent<EULAPanelController>().chkAgreed = Host.Make("chkAgreed", eula.transform, typeof(BoxCollider), typeof(UICheckbox)).GetComponent<UICheckbox>();
		Host.SetInactive(eula);
		home.eulabox = eula.GetComponent<EULAPanelController>();

		AddHomePanels(home, anchor);
		AddLobby(home, anchor);
	}

	// The song game's home panels and the squad game's lobby, each in its own file.
	static partial void AddHomePanels(BRANELORHomeController home, Transform anchor);
	static partial void AddLobby(BRANELORHomeController home, Transform anchor);

	// A song's cell: its thumbnail and name, and one panel per state (play, download, downloading, locked).
	static GameObject SongThumbCell()
	{
		GameObject go = Host.Make("song thumb", typeof(BoxCollider), typeof(UIButtonMessage), typeof(BD_SongThumPanel));
		go.GetComponent<UIButtonMessage>().functionName = "onSongSelected";
		BD_SongThumPanel cell = go.GetComponent<BD_SongThumPanel>();
		cell.thumbs = new UISprite[] { Sprite("thumb", go.transform, "") };
		cell.lblTitle = Label("lblTitle", go.transform, "");
		cell.sfx_downloadComplete = "sfx_downloadComplete";

		cell.panelActive = Host.Make("panelActive", go.transform);
		Sprite("icon", cell.panelActive.transform, "icon_play");
		cell.panelInactive = Host.Make("panelInactive", go.transform);
		Sprite("icon", cell.panelInactive.transform, "icon_download");
		cell.panelDownloading = Host.Make("panelDownloading", go.transform);
		cell.spriteProgress = Sprite("spriteProgress", cell.panelDownloading.transform, "progress_bar");
		cell.panelLocked = Host.Make("panelLocked", go.transform);
		Sprite("icon", cell.panelLocked.transform, "icon_lock");
		cell.lblPrice = Label("lblPrice", cell.panelLocked.transform, "");
		foreach (GameObject state in new GameObject[] { cell.panelActive, cell.panelInactive, cell.panelDownloading, cell.panelLocked })
			Host.SetInactive(state);
		return go;
	}
}
