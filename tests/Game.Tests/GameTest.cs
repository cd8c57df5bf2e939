using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a clean engine with a fresh data folder, against the server stand-in.
public abstract class GameTest : IDisposable
{
	protected readonly string dataFolder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		StartServer();
		Player.Setup(dataFolder);
		// The tutorial played, as OS_PlayerCoachManager records it: the splash opens the title.
		PlayerPrefsX.SetBool("DF_OS_USERPREF_TUTORIAL_FINISHED", true);
		UnityEngine.Random.seed = 1;
	}

	protected static void StartServer()
	{
		Player.StartServer();
	}

	protected static void StopServer()
	{
		Player.StopServer();
	}

	protected static bool Shows(string text)
	{
		return Player.Screen().Contains(text);
	}

	protected static void ReachTitle()
	{
		Player.Begin();
		Assert.True(RunUntil(() => Application.loadedLevelName == "title", 30f));
	}

	// Home, signed in, the welcome notice and the daily stamp closed: the lobby as a player finds it.
	protected static void ReachLobby()
	{
		ReachTitle();
		LoadSceneManager.LoadLevel("home");
		Assert.True(RunUntil(() => Shows("[panel text notice"), 30f), Player.Screen());
		Player.Tap("btnNegative");
		Assert.True(RunUntil(() => Shows("[panel daily stamp"), 5f), Player.Screen());
		Player.Tap("btnPositive");
		Host.Run(2f);
	}

	// Runs frames until the condition holds or the game time runs out.
	protected static bool RunUntil(Func<bool> condition, float seconds)
	{
		float end = Time.realtimeSinceStartup + seconds;
		while (!condition())
		{
			if (Time.realtimeSinceStartup > end)
				return false;
			Host.Step();
		}
		return true;
	}

	public void Dispose()
	{
		Host.Reset();
		try
		{
			Directory.Delete(dataFolder, true);
		}
		catch (IOException)
		{
		}
	}
}
