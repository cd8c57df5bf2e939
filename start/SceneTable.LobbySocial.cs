// The host's table, the lobby's social panels: the home ranking board, the level, PvP, run and survival
// ranking popups, the inbox and the VS battle log, the notices (list, web view, invitation event), the
// friend invitations and the ticket gifts, each list a paged scroll panel of grids of cells.
using System;
using UnityEngine;

public static partial class SceneTable
{
	static partial void AddLobbySocial(BRANELORHomeController home, KakaoLBManager lb, Transform anchor)
	{
		Host.Make("BRANELORLeaderboard", typeof(BRANELORLeaderboard));

		// A list's page (grid) and row (cell) per kind of list.
		RegisterList("ranking", typeof(UIMCSGridRanking), typeof(Cell_BattleRanking), cell => TicketBox(cell, typeof(Cell_BattleRanking)));
		RegisterList("ranking pvp", typeof(UIMCSGridRankingPvp), typeof(Cell_BattleRankingPvp), cell => TicketBox(cell, typeof(Cell_BattleRankingPvp)));
		RegisterList("ranking run", typeof(UIMCSGridRankingRun), typeof(Cell_BattleRankingRun), cell => TicketBox(cell, typeof(Cell_BattleRankingRun)));
		RegisterList("ranking survival", typeof(UIMCSGridRankingSurvival), typeof(Cell_BattleRankingSurvival), cell => TicketBox(cell, typeof(Cell_BattleRankingSurvival)));
		RegisterList("inbox", typeof(UIMCSGridInbox), typeof(Cell_Inbox), cell =>
		{
			Cell_Inbox c = cell.GetComponent<Cell_Inbox>();
			c.btnMsgOk = Button("btnMsgOk", cell.transform, cell, "onClickAcceptMail", "OK");
			c.lblBtnMsgOk = c.btnMsgOk.GetComponentInChildren<UILabel>();
			c.btnPrAccept = Button("btnPrAccept", cell.transform, cell, "onClickAcceptMail", "Accept");
		});
		RegisterList("vs battle log", typeof(UIMCSGridVSBattleLog), typeof(Cell_VSBattleLog), cell =>
		{
			Cell_VSBattleLog c = cell.GetComponent<Cell_VSBattleLog>();
			GameObject reward = Button("btnReward", cell.transform, cell, "onClickReward", "").gameObject;
			c.rewardBtn = reward.AddComponent<UIMCS_CompletePriceBtn>();
			c.rewardBtn.lblTitle = reward.GetComponentInChildren<UILabel>();
			Button("btnRevenge", cell.transform, cell, "onClickRevenge", "Revenge");
		});

		Host.Prefabs["UI/panel ranking popup"] = () => RankingBox("panel ranking popup", typeof(RankingPopupPanelController), typeof(UIMCSScrollPanelRanking), "ranking");
		Host.Prefabs["UI/panel 1v1 ranking"] = () => RankingBox("panel 1v1 ranking", typeof(BRANELORPvpRankingBattlePanelController), typeof(UIMCSScrollPanelRankingPvp), "ranking pvp");
		Host.Prefabs["UI/panel run start"] = () => RankingBox("panel run start", typeof(BRANELORRunBattlePanelController), typeof(UIMCSScrollPanelRankingRun), "ranking run");
		Host.Prefabs["UI/panel survival start"] = () => RankingBox("panel survival start", typeof(BRANELORSurvivalBattlePanelController), typeof(UIMCSScrollPanelRankingSurvival), "ranking survival");
		RegisterList("notice", typeof(UIMCSGridNoticeList), typeof(Cell_Notice), cell =>
		{
			cell.GetComponent<UIButtonMessage>().functionName = "onCellSelect";
			cell.GetComponent<Cell_Notice>().lblText = Label("lblText", cell.transform, "");
		});
		RegisterList("ticket send", typeof(UIMCSGridTicketSend), typeof(Cell_TicketSend), cell =>
		{
			Cell_TicketSend c = cell.GetComponent<Cell_TicketSend>();
			c.lblName = Label("lblName", cell.transform, "");
			c.lbl_level = Label("lbl_level", cell.transform, "");
			c.lblNextTime = Label("lblNextTime", cell.transform, "");
			// The row's send is the checkbox's change (onClickSendTicket reads UIToggle.current).
			c.cbSend = Host.Make("cbSend", cell.transform, typeof(BoxCollider), typeof(UIToggle)).GetComponent<UIToggle>();
			c.cbSend.onChange.Add(new EventDelegate(c, "onClickSendTicket"));
			Host.LeaveUnset(c, "specialCell");
		});
		Host.Prefabs["lobby cell invite"] = () =>
		{
			GameObject cell = Host.Make("cell invite", typeof(Cell_Invite));
			Cell_Invite c = cell.GetComponent<Cell_Invite>();
			c.lblName = Label("lblName", cell.transform, "");
			// With the invitation reward on, the button that shows the reward; else the plain one.
			c.pnlReward = Panel("pnlReward", cell.transform).gameObject;
			c.btnInvite = Button("btnInvite", c.pnlReward.transform, cell, "onClickInvite", "Invite");
			c.lblRewardCoinVal = Label("lblRewardCoinVal", c.pnlReward.transform, "");
			c.pnlNoReward = Panel("pnlNoReward", cell.transform).gameObject;
			c.btnInviteNoReward = Button("btnInviteNoReward", c.pnlNoReward.transform, cell, "onClickInvite", "Invite");
			return cell;
		};
		Host.Prefabs["lobby grid invite"] = () =>
		{
			GameObject go = Host.Make("grid invite", typeof(UIGrid), typeof(UIMCSGrid));
			go.GetComponent<UIMCSGrid>().cellPrefab = Host.LoadPrefab("lobby cell invite");
			go.GetComponent<UIMCSGrid>().headCellPrefab = Host.Make("cell head");
			return go;
		};

		Host.Prefabs["UI/panel inbox"] = InboxBox;
		Host.Prefabs["UI/panel notice list popup"] = NoticeListBox;
		Host.Prefabs["UI/panel webview notice"] = () => WebViewBounds(MessageBox("panel webview notice", null, "", "", "", "Close", typeof(NoticePanelController), typeof(BRANELORWebViewBounds)));
		Host.Prefabs["UI/panel invitation event"] = () => WebViewBounds(MessageBox("panel invitation event", null, "", "", "", "Close", typeof(InvitationEventPanelController), typeof(BRANELORWebViewBounds)));
		Host.Prefabs["UI/Invite info banner"] = () => Label("Invite info banner", null, "Invite friends and get coins").gameObject;
		Host.Prefabs["UI/panel invite friends"] = InviteBox;
		Host.Prefabs["UI/panel ticket send popup"] = TicketSendBox;
		Host.Prefabs["UI/panel vs battle log popup"] = () => BattleLogBox("panel vs battle log popup");
		Host.Prefabs["UI/panel ally popup"] = () => BattleLogBox("panel ally popup");

		// The home board: the ranking panel's list.
		RankingPanelController rc = lb.uiPanelRanking.GetComponent<RankingPanelController>();
		rc.scrollPanel = ScrollList(lb.uiPanelRanking.transform, typeof(UIMCSScrollPanelRanking), "ranking").GetComponent<UIMCSScrollPanelRanking>();

		Transform menu = Panel("pnlSocialMenu", home.pnlContents.transform).transform;
		GameObject go = lb.gameObject;
		Button("btnInboxOpen", menu, go, "onMenuStripMessage", "Inbox");
		Button("btnVSBattleLog", menu, go, "onMenuStripVSBattleLog", "Battle log");
		Button("btnPvpRanking", menu, go, "onClickPvpRanking", "1 vs 1");
		Button("btnSurvival", menu, go, "openSurvival", "Survival");
		Button("btnRun", menu, go, "onClickRunPanelOpen", "Run");
		Button("btnInviteOpen", menu, go, "onMenuStripInvite", "Invite");
		Button("btnInvitationEvent", menu, go, "openInvitationEvent", "Event");
		GameObject notices = Button("btnNotice", menu, null, "openNoticeListPopup", "Notices").gameObject;
		notices.AddComponent<BRANELOR_UI_NoticeBtn>();
	}

	static void RegisterList(string kind, Type grid, Type cell, Action<GameObject> parts = null)
	{
		Host.Prefabs["lobby cell " + kind] = () =>
		{
			GameObject go = Host.Make("cell " + kind, typeof(BoxCollider), typeof(UIButtonMessage), cell);
			if (parts != null)
				parts(go);
			return go;
		};
		Host.Prefabs["lobby grid " + kind] = () =>
		{
			GameObject go = Host.Make("grid " + kind, typeof(UIGrid), grid);
			go.GetComponent<UIMCSGrid>().cellPrefab = Host.LoadPrefab("lobby cell " + kind);
			return go;
		};
	}

	// A paged list: the scroll panel carrying the list script, ten rows a page.
	static GameObject ScrollList(Transform parent, Type scroll, string kind)
	{
		GameObject go = Host.Make("scrollPanel", parent, typeof(UIPanel), typeof(UIScrollView), scroll);
		Component list = go.GetComponent(scroll);
		Host.Set(list, "CELL_MAX_NUM_IN_GRID", 10);
		Host.Set(list, "BRANELORReusableGridPrefab", Host.LoadPrefab("lobby grid " + kind));
		Host.Set(list, "loadingPanel", Panel("loadingPanel", go.transform));
		return go;
	}

	// A list popup: its paged list, and the panel (named as its field) shown while the list is empty.
	static GameObject ListBox(string name, string title, string positive, Type box, Type scroll, string kind, string emptyPanel, string emptyText)
	{
		GameObject root = MessageBox(name, null, title, "", positive, "Close", box);
		Component script = root.GetComponent(box);
		Host.Set(script, "scrollPanel", ScrollList(root.transform, scroll, kind).GetComponent(scroll));
		UIPanel empty = Panel(emptyPanel, root.transform);
		Host.Set(script, emptyPanel, empty);
		Label("lblNoRecord", empty.transform, emptyText);
		return root;
	}

	// A ranking popup: its list and the category tabs (all, friends, world), the first one on.
	static GameObject RankingBox(string name, Type box, Type scroll, string kind)
	{
		GameObject root = MessageBox(name, null, "", "", "Start", "Close", box);
		Host.Set(root.GetComponent(box), "scrollPanel", ScrollList(root.transform, scroll, kind).GetComponent(scroll));
		Button("btnGameStart", root.transform, root, "onGameStart", "Play");
		foreach (UI_RankingCategoryTab.RANKING_CATEGORY cat in Enum.GetValues(typeof(UI_RankingCategoryTab.RANKING_CATEGORY)))
		{
			GameObject tab = Host.Make("tab_" + cat, root.transform, typeof(BoxCollider), typeof(UIToggle), typeof(UI_RankingCategoryTab));
			tab.GetComponent<UI_RankingCategoryTab>().category = cat;
			UIToggle toggle = tab.GetComponent<UIToggle>();
			toggle.group = 7;
			toggle.value = cat == UI_RankingCategoryTab.RANKING_CATEGORY.all;
			toggle.onChange.Add(new EventDelegate(root.GetComponent(box) as MonoBehaviour, "onRankingCategorySelected"));
			Label("Label", tab.transform, new string[] { "All", "Friends", "World" }[(int)cat]);
		}
		return root;
	}

	// The inbox: its list; the positive button accepts all mail.
	static GameObject InboxBox()
	{
		GameObject root = ListBox("panel inbox", "Inbox", "Accept all", typeof(MessagePanelController), typeof(UIMCSScrollPanelInbox), "inbox", "pnlNoRecord", "No mail");
		MessagePanelController box = root.GetComponent<MessagePanelController>();
		box.btnAcceptAll = box.btnPositive;
		Button("btnTicketSend", root.transform, root, "showTicketSendPopup", "Send tickets");
		return root;
	}

	// The notice list: a row per notice; a tap opens that notice.
	static GameObject NoticeListBox()
	{
		return ListBox("panel notice list popup", "Notices", null, typeof(NoticeListPopupPanelController), typeof(UIMCSScrollPanelNoticeList), "notice", "pnlNoRankingInfo", "No notices");
	}

	// The friends to invite (all the player's friends), with the counts of invitations sent.
	static GameObject InviteBox()
	{
		GameObject root = MessageBox("panel invite friends", null, "Invite friends", "", null, "Close", typeof(InvitePanelController));
		InvitePanelController box = root.GetComponent<InvitePanelController>();
		box.lblTotalInvitationCnt = Label("lblTotalInvitationCnt", root.transform, "");
		box.lblTodayInvitationAvailableCnt = Label("lblTodayInvitationAvailableCnt", root.transform, "");
		GameObject list = Host.Make("scrollPanel", root.transform, typeof(UIPanel), typeof(UIScrollView), typeof(UIMCSScrollPanel));
		box.scrollPanel = list.GetComponent<UIMCSScrollPanel>();
		box.scrollPanel.CELL_MAX_NUM_IN_GRID = 10;
		box.scrollPanel.reusableGridPrefab = Host.LoadPrefab("lobby grid invite");
		return root;
	}

	// The friends who play, each with a checkbox that sends a ticket.
	static GameObject TicketSendBox()
	{
		return ListBox("panel ticket send popup", "Send tickets", null, typeof(TicketSendPanelController), typeof(UIMCSScrollPanelTicketSend), "ticket send", "pnlNoRecord", "No friends play yet");
	}

	// The VS battle log (and the ally list, the same panel): its list; the positive button takes every reward.
	static GameObject BattleLogBox(string name)
	{
		GameObject root = ListBox(name, "Battle log", "Accept all", typeof(VSBattleLogPopupPanelController), typeof(UIMCSScrollPanelVSBattleLog), "vs battle log", "pnlNoRankingInfo", "No battles yet");
		root.GetComponent<VSBattleLogPopupPanelController>().btnPositive.GetComponent<UIButtonMessage>().functionName = "onClickAcceptAll";
		return root;
	}

	// A ranking row's ticket checkbox sits in the part shown for friends who take tickets (the
	// friends tab); checking it sends a ticket.
	static void TicketBox(GameObject cell, Type row)
	{
		MonoBehaviour c = (MonoBehaviour)cell.GetComponent(row);
		UIDragScrollView part = Host.Make("panelMessageOnOnly", cell.transform, typeof(UIDragScrollView)).GetComponent<UIDragScrollView>();
		Host.Set(c, "panelMessageOnOnly", part);
		UIToggle box = Host.Make("cbSend", part.transform, typeof(BoxCollider), typeof(UIToggle)).GetComponent<UIToggle>();
		Host.Set(c, "cbSend", box);
		box.onChange.Add(new EventDelegate(c, "onClickSendTicket"));
	}

	// The web view's markers in the popup, in the UI camera's units (a pixel each): its corners leave
	// the title above and the buttons below, its edges are the screen's.
	static GameObject WebViewBounds(GameObject popup)
	{
		BRANELORWebViewBounds b = popup.GetComponent<BRANELORWebViewBounds>();
		Vector3[] at = { new Vector3(-480f, 256f, 0f), new Vector3(480f, -192f, 0f), new Vector3(-640f, 0f, 0f), new Vector3(640f, 0f, 0f) };
		string[] fields = { "leftTop", "rightBottom", "mostLeft", "mostRight" };
		for (int i = 0; i < fields.Length; i++)
		{
			Transform marker = Host.Make(fields[i], popup.transform).transform;
			marker.localPosition = at[i];
			Host.Set(b, fields[i], marker);
		}
		return popup;
	}
}
