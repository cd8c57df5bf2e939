using UnityEngine;
using Xunit;

// The lobby's social panels, opened from the lobby as a player does: rankings, inbox, VS battle log.
public class LobbySocialTests : GameTest
{
	[Fact]
	public void ThePvpRankingListsTheBoardWithDecryptedNames()
	{
		ReachLobby();
		Player.Tap("btnPvpRanking");
		Assert.True(RunUntil(() => Shows("\"Friend Two\""), 10f), Player.Screen());
		Assert.Contains("\"880P\"", Player.Screen());
		Assert.Contains("<BK_GUI_medal_01>", Player.Screen());
		// On the friends tab a friend's row takes a ticket from its box, after asking; filling the list sent none.
		Player.Tap("tab_friends");
		Assert.True(RunUntil(() => Shows("(cbSend)") && Shows("\"Friend One\""), 10f), Player.Screen());
		Host.Run(1f);
		Assert.DoesNotContain("Send a ticket", Player.Screen());
		Cell_BattleRankingPvp row = System.Array.Find(GameObject.FindObjectsOfType<Cell_BattleRankingPvp>(), c => c.lblName.text == "Friend One");
		UICamera.Notify(row.cbSend.gameObject, "OnClick", null);
		Assert.True(RunUntil(() => Shows("Send a ticket to"), 5f), Player.Screen());
		UIMCSMessageBox box = System.Array.Find(GameObject.FindObjectsOfType<UIMCSMessageBox>(), b => b.lblTitle.text == "Send ticket");
		UICamera.Notify(box.btnPositive.gameObject, "OnClick", null);
		Assert.True(RunUntil(() => row.nextGiftTime > System.DateTime.Now.AddDays(1), 10f), Player.Screen());
	}

	[Fact]
	public void TheInboxListsMailAndAcceptsAll()
	{
		ReachLobby();
		Player.Tap("btnInboxOpen");
		Assert.True(RunUntil(() => Shows("Thanks for playing: 500 coins"), 10f), Player.Screen());
		// A press while the list still fills is dropped by the inbox.
		Host.Run(1f);
		Player.Tap("btnPositive");
		Assert.True(RunUntil(() => Shows("All mail has been accepted."), 10f), Player.Screen());
		// Mail not flagged show_always leaves the box.
		Assert.Empty(RemoteLevelLoadManager.instance.Mailbox);
	}

	[Fact]
	public void ABattleLogRewardIsTakenOnce()
	{
		ReachLobby();
		Player.Tap("btnVSBattleLog");
		Assert.True(RunUntil(() => Shows("\"(9 wins / 12 battles)\""), 10f), Player.Screen());
		Player.Tap("btnReward");
		Assert.True(RunUntil(() => Shows("\"Received\""), 10f), Player.Screen());
		Assert.False(GameObject.Find("btnReward").GetComponent<UIButton>().isEnabled);
	}

	// A battle log request that fails (no server) clears the loading overlay.
	[Fact]
	public void AFailedBattleLogClearsTheLoading()
	{
		ReachLobby();
		StopServer();
		Player.Tap("btnVSBattleLog");
		Assert.True(RunUntil(() => Shows(TextManager.GetText("NO_INTERNET_BODY")), 30f), Player.Screen());
		StartServer();
		Player.Tap("btnPositive");
		Host.Run(1f);
		Assert.DoesNotContain("[panel loading", Player.Screen());
	}

	[Fact]
	public void TheNoticeListOpensANotice()
	{
		ReachLobby();
		Player.Tap("btnNotice");
		Assert.True(RunUntil(() => Shows("\"Invite your friends\""), 10f), Player.Screen());
		Player.Tap("cell_00");
		Assert.True(RunUntil(() => Shows("[panel text notice"), 5f), Player.Screen());
		Assert.Contains("Double coins this week.", Player.Screen());
	}

	// The invitation event's link opens the invitations; friends the server lists as invited, or on
	// unsupported devices, can't be invited; an invitation updates the counts.
	[Fact]
	public void TheInvitationEventLeadsToInvitingAFriend()
	{
		ReachLobby();
		Player.Tap("btnInvitationEvent");
		Assert.True(RunUntil(() => Shows("[panel invitation event"), 5f), Player.Screen());
		Host.Run(1f);
		// The event page opens inside the popup's bounds.
		Rect page = EtceteraAndroid.inlineWebViewFrame;
		Assert.True(page.width > 0f && page.height > 0f, page.ToString());
		Player.Tap("btnPositive");
		Assert.True(RunUntil(() => Shows("\"1/20\"") && Shows("\"FriendFive\""), 10f), Player.Screen());
		UIButton[] buttons = System.Array.ConvertAll(GameObject.FindObjectsOfType<Cell_Invite>(), c => c.btnInviteNoReward);
		Assert.Equal(new[] { true, false, false }, System.Array.ConvertAll(buttons, b => b.isEnabled));
		Player.Tap("btnInviteNoReward");
		Assert.True(RunUntil(() => Shows("Send an invitation to FriendThree?"), 5f), Player.Screen());
		Host.Run(1f);
		Player.Tap("btnPositive");
		Assert.True(RunUntil(() => Shows("Your invitation has been sent."), 10f), Player.Screen());
		Assert.Contains("\"2/20\"", Player.Screen());
		Assert.False(buttons[0].isEnabled);
	}

	[Fact]
	public void TheTicketSendPanelListsFriendsWhoPlay()
	{
		ReachLobby();
		Player.Tap("btnInboxOpen");
		Assert.True(RunUntil(() => Shows("[panel inbox"), 10f), Player.Screen());
		Player.Tap("btnTicketSend");
		Assert.True(RunUntil(() => Shows("\"Friend Two\""), 10f), Player.Screen());
		Assert.Contains("\"Friend One\"", Player.Screen());
	}

	// Checking a friend's box asks first, then sends the ticket: the server's cooldown is kept, the
	// message goes out through the sign-in, and the box is shown checked while the cooldown runs; a
	// tap then shows the time left. A friend who refuses tickets is told so.
	[Fact]
	public void CheckingAFriendsBoxSendsATicket()
	{
		ReachLobby();
		Player.Tap("btnInboxOpen");
		Assert.True(RunUntil(() => Shows("[panel inbox"), 10f), Player.Screen());
		Player.Tap("btnTicketSend");
		Cell_TicketSend row = null;
		Cell_TicketSend refusing = null;
		Assert.True(RunUntil(() => (row = System.Array.Find(GameObject.FindObjectsOfType<Cell_TicketSend>(), c => c.lblName.text == "Friend One")) != null
			&& (refusing = System.Array.Find(GameObject.FindObjectsOfType<Cell_TicketSend>(), c => c.lblName.text == "Friend Two")) != null, 10f), Player.Screen());
		Assert.DoesNotContain("Send a ticket", Player.Screen());
		UICamera.Notify(refusing.cbSend.gameObject, "OnClick", null);
		Assert.True(RunUntil(() => Shows(TextManager.GetText("TICKET_SEND_NOT_ALLOWED_BODY")), 1f), Player.Screen());
		Host.Run(1f);
		UICamera.Notify(row.cbSend.gameObject, "OnClick", null);
		Assert.True(RunUntil(() => Shows("Send a ticket to"), 5f), Player.Screen());
		Host.Run(1f);
		UIMCSMessageBox box = System.Array.Find(GameObject.FindObjectsOfType<UIMCSMessageBox>(), b => b.lblTitle.text == "Send ticket");
		UICamera.Notify(box.btnPositive.gameObject, "OnClick", null);
		Assert.True(RunUntil(() => Shows("Ticket sent"), 10f), Player.Screen());
		Assert.True(row.nextGiftTime > System.DateTime.Now.AddDays(1));
		Host.Run(6f);
		Assert.True(row.cbSend.value);
		Assert.False(row.lblNextTime.gameObject.activeInHierarchy);
		UICamera.Notify(row.cbSend.gameObject, "OnClick", null);
		Assert.True(row.lblNextTime.gameObject.activeInHierarchy);
		Assert.Matches("^\\d\\d:\\d\\d:\\d\\d$", row.lblNextTime.text);
	}

	// The level ranking of the stage picked in the stage select: the board, the round it belongs to;
	// on the friends tab a ticket box for the friend who takes tickets only.
	[Fact]
	public void TheLevelRankingListsTheStageBoardAndFriendsTicketBoxes()
	{
		ReachLobby();
		Player.Tap("btnGameReady");
		Assert.True(RunUntil(() => Shows("[panel battle area select"), 5f), Player.Screen());
		Host.Run(1f);
		Player.Tap("btnStageRanking");
		Assert.True(RunUntil(() => Shows("\"Friend Two\""), 10f), Player.Screen());
		Assert.Equal("12", GameProgressManager.GetInstance().Round);
		Assert.DoesNotContain("(cbSend)", Player.Screen());
		Player.Tap("tab_friends");
		Assert.True(RunUntil(() => Shows("(cbSend)") && Shows("\"Friend Two\""), 10f), Player.Screen());
		Assert.Single(System.Array.FindAll(GameObject.FindObjectsOfType<UIToggle>(), t => t.name == "cbSend"));
	}

	// A notice with a page (not text) opens in the web view at the first lobby start; closing it goes on.
	[Fact]
	public void AWebNoticeOpensItsPageAtTheLobbyStart()
	{
		string www = System.IO.Path.Combine(dataFolder, "www");
		foreach (string f in System.IO.Directory.GetFiles(GameServer.Server.DefaultWww, "*", System.IO.SearchOption.AllDirectories))
		{
			string to = System.IO.Path.Combine(www, System.IO.Path.GetRelativePath(GameServer.Server.DefaultWww, f));
			System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(to));
			System.IO.File.Copy(f, to);
		}
		System.IO.File.WriteAllText(System.IO.Path.Combine(www, "notice.php.json"), "{\"current_client_version\":{\"android\":\"1.0.0a\"},"
			+ "\"notice\":[{\"id\":\"5\",\"open_every_time\":\"0\",\"title\":\"\",\"text\":\"\",\"url\":\"" + SceneTable.Url("event/news.html") + "\"}]}");
		StopServer();
		try
		{
			using (new GameServer.Server(www, Player.Port))
			{
				Player.Begin();
				Assert.True(RunUntil(() => Application.loadedLevelName == "title", 30f));
				LoadSceneManager.LoadLevel("home");
				Assert.True(RunUntil(() => Shows("web page: " + SceneTable.Url("event/news.html")), 30f), Player.Screen());
				Assert.DoesNotContain("[panel text notice", Player.Screen());
				Player.Tap("btnNegative");
				Assert.True(RunUntil(() => Shows("[panel daily stamp"), 5f), Player.Screen());
				Assert.DoesNotContain("web page:", Player.Screen());
			}
		}
		finally
		{
			StartServer();
		}
	}
}
