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
}
