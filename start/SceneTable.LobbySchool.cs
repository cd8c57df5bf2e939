// The host's table, the lobby's school parts: the school select box (grade, region, district, school,
// each a paged list of rows), the school ranking box with its local and global tabs, and the menu
// buttons that open the rankings; the cross-promotion list of partner games and its button.
using System;
using UnityEngine;

public static partial class SceneTable
{
	/// <summary>
	/// Registers builders that run only when a key is loaded, then adds the school menu buttons to
	/// the home contents at once; those buttons send their messages to the KakaoLBManager's object.
	/// </summary>
	static void AddLobbySchool(BRANELORHomeController home, KakaoLBManager lb)
	{
		// The school row: tapping its collider sends onCellSelect.
		Host.Prefabs["lobby cell school"] = () =>
		{
			GameObject cell = Host.Make("cell school", typeof(BoxCollider), typeof(UIButtonMessage), typeof(Cell_School));
			cell.GetComponent<UIButtonMessage>().functionName = "onCellSelect";
			return cell;
		};
		// The grid builder loads its cell by key only when the grid itself is built, so the cell
		// only has to be registered before that build, not before this line.
		Host.Prefabs["lobby grid school"] = () => SchoolGrid("grid school", typeof(UIMCSGridSchool), "lobby cell school");
		Host.Prefabs["lobby cell school ranking"] = () => Host.Make("cell school ranking", typeof(Cell_SchoolRanking));
		Host.Prefabs["lobby grid school ranking"] = () => SchoolGrid("grid school ranking", typeof(UIMCSGridSchoolRanking), "lobby cell school ranking");
		Host.Prefabs["UI/panel school select"] = SchoolSelectBox;
		Host.Prefabs["UI/panel school ranking"] = SchoolRankingBox;

		Transform menu = Panel("pnlSchoolMenu", home.pnlContents.transform).transform;
		Button("btnSchoolRankingLocal", menu, lb.gameObject, "onMenuStripSchoolRankingLocal", "My school's area");
		Button("btnSchoolRankingGlobal", menu, lb.gameObject, "onMenuStripSchoolRankingGlobal", "Top schools");

		// RegisterList makes both "lobby cell crossshock" and "lobby grid crossshock"; the action
		// renames the UIButtonMessage that RegisterList adds to each cell.
		RegisterList("crossshock", typeof(UIMCSGridCrossshock), typeof(Cell_CrossShockGameInfo), cell =>
			cell.GetComponent<UIButtonMessage>().functionName = "onCellSelect");
		Host.Prefabs["UI/panel crossshock"] = CrossshockBox;
		Button("btnCrossshock", menu, lb.gameObject, "onClickCrossshock", "More games");
	}

	static GameObject CrossshockBox()
	{
		// No positive button; the empty-list panel is stored in the controller's field named
		// "pnlNoRankingInfo".
		return ListBox("panel crossshock", "More games", null, typeof(CrossshockPanelController), typeof(UIMCSScrollPanelCrossshock), "crossshock", "pnlNoRankingInfo", "No games yet");
	}

	/// <summary>
	/// The grid type is known only at run time, so cellPrefab is set by field name on whichever
	/// grid component was added.
	/// </summary>
	static GameObject SchoolGrid(string name, Type grid, string cell)
	{
		GameObject go = Host.Make(name, typeof(UIGrid), grid);
		Host.Set(go.GetComponent(grid), "cellPrefab", Host.LoadPrefab(cell));
		return go;
	}

	// A school list sits four levels under its box: a cell finds the box five parents up.
	static Component SchoolList(Transform box, Type scroll, string grid)
	{
		// pnlList goes under the box and pnlClip under pnlList; the scroll panel sits under
		// pnlClip.
		Transform clip = Panel("pnlClip", Panel("pnlList", box).transform).transform;
		GameObject go = Host.Make("scrollPanel", clip, typeof(UIPanel), typeof(UIDraggablePanel), scroll);
		Component list = go.GetComponent(scroll);
		// Ten rows make a grid page; five 60-unit rows show at once, so the visible area is 5 × 60
		// = 300 units, half a page.
		Host.Set(list, "CELL_MAX_NUM_IN_GRID", 10);
		Host.Set(list, "cellHeight", 60f);
		Host.Set(list, "kNumRowInVisibleArea", 5);
		Host.Set(list, "BRANELORReusableGridPrefab", Host.LoadPrefab(grid));
		return list;
	}

	static GameObject SchoolSelectBox()
	{
		GameObject root = MessageBox("panel school select", null, "Choose your school", "", null, "Close", typeof(UIMCSMessageSchoolSelectBox));
		UIMCSMessageSchoolSelectBox box = root.GetComponent<UIMCSMessageSchoolSelectBox>();
		// The cast holds because SchoolList returns the component of the type it was given.
		box.scrollPanel = (UIMCSScrollPanelSchoolSelect)SchoolList(root.transform, typeof(UIMCSScrollPanelSchoolSelect), "lobby grid school");
		// Its own name, apart from the No of the boxes it opens.
		box.btnNegative.name = "btnClose";
		box.btnBack = Button("btnBack", root.transform, root, "goBack", "Back").gameObject.AddComponent<UIImageButton>();
		return root;
	}

	static GameObject SchoolRankingBox()
	{
		GameObject root = MessageBox("panel school ranking", null, "", "", null, "Close", typeof(UIMCSMessageSchoolRanking));
		UIMCSMessageSchoolRanking box = root.GetComponent<UIMCSMessageSchoolRanking>();
		box.scrollPanel = (UIMCSScrollPanelSchoolRanking)SchoolList(root.transform, typeof(UIMCSScrollPanelSchoolRanking), "lobby grid school ranking");
		// The ranking title reuses the message box's own title label.
		box.lblRankingTitle = box.lblTitle;
		box.btnNegative.name = "btnClose";
		// In RankingType's order: local, global.
		box.tabButtons = new UICheckbox[2];
		// The handlers share their index with tabButtons, so index 0 is local and index 1 is
		// global.
		string[] handlers = { "onTabSchoolRankingLocal", "onTabSchoolRankingGlobal" };
		for (int i = 0; i < 2; i++)
		{
			// This makes tabSchoolLocal and tabSchoolGlobal; each tab sends its handler to the box
			// root.
			GameObject tab = Host.Make("tabSchool" + (i == 0 ? "Local" : "Global"), root.transform, typeof(BoxCollider), typeof(UICheckbox), typeof(UIButtonMessage));
			tab.GetComponent<UIButtonMessage>().target = root;
			tab.GetComponent<UIButtonMessage>().functionName = handlers[i];
			box.tabButtons[i] = tab.GetComponent<UICheckbox>();
			Label("Label", tab.transform, i == 0 ? "My area" : "Top schools");
		}
		return root;
	}
}
