using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a clean engine with a fresh data folder, against the server stand-in.
public abstract class GameTest : IDisposable
{
	static GameServer.Server server;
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
		if (server == null)
			server = new GameServer.Server(GameServer.Server.DefaultWww, Player.Port);
	}

	protected static void StopServer()
	{
		server?.Dispose();
		server = null;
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
