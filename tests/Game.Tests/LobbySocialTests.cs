using UnityEngine;
using Xunit;

// The lobby's social panels, opened from the lobby as a player does: rankings, inbox, VS battle log.
public class LobbySocialTests : GameTest
{
	static bool Shows(string text)
	{
		return Player.Screen().Contains(text);
	}

	// Into the lobby, past the welcome notice and the daily stamp.
	static void EnterLobby()
	{
		Player.Begin();
		Assert.True(RunUntil(() => Application.loadedLevelName == "title", 30f));
		LoadSceneManager.LoadLevel("home");
		Assert.True(RunUntil(() => Shows("[panel text notice"), 30f), Player.Screen());
		Player.Tap("btnNegative");
		Assert.True(RunUntil(() => Shows("[panel daily stamp"), 5f), Player.Screen());
		Player.Tap("btnPositive");
		Host.Run(2f);
	}

	[Fact]
	public void ThePvpRankingListsTheBoardWithDecryptedNames()
	{
		EnterLobby();
		Player.Tap("btnPvpRanking");
		Assert.True(RunUntil(() => Shows("\"Friend Two\""), 10f), Player.Screen());
		Assert.Contains("\"880P\"", Player.Screen());
		Assert.Contains("<BK_GUI_medal_01>", Player.Screen());
	}

	[Fact]
	public void TheInboxListsMailAndAcceptsAll()
	{
		EnterLobby();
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
		EnterLobby();
		Player.Tap("btnVSBattleLog");
		Assert.True(RunUntil(() => Shows("\"(9 wins / 12 battles)\""), 10f), Player.Screen());
		Player.Tap("btnReward");
		Assert.True(RunUntil(() => Shows("\"Received\""), 10f), Player.Screen());
		Assert.False(GameObject.Find("btnReward").GetComponent<UIButton>().isEnabled);
	}

	[Fact]
	public void TheNoticeListOpensANotice()
	{
		EnterLobby();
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
		EnterLobby();
		Player.Tap("btnInvitationEvent");
		Assert.True(RunUntil(() => Shows("[panel invitation event"), 5f), Player.Screen());
		Host.Run(1f);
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
		EnterLobby();
		Player.Tap("btnInboxOpen");
		Assert.True(RunUntil(() => Shows("[panel inbox"), 10f), Player.Screen());
		Player.Tap("btnTicketSend");
		Assert.True(RunUntil(() => Shows("\"Friend Two\""), 10f), Player.Screen());
		Assert.Contains("\"Friend One\"", Player.Screen());
	}
}
