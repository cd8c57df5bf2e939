// The host's part of the game: what Unity's player does (loads scenes, runs frames, draws, takes touches),
// here with the screen printed as text and taps typed as commands.
using System;
using System.IO;
using UnityEngine;

static class Program
{
	static int Main(string[] args)
	{
		string script = null;
		int? seed = null;
		// A fresh data folder is a first launch; --data keeps one between runs, as a device keeps its storage.
		string data = Path.Combine(Path.GetTempPath(), "game-data-" + Guid.NewGuid().ToString("N"));
		for (int i = 0; i < args.Length; i++)
			if (args[i] == "--script" && i + 1 < args.Length)
				script = args[++i];
			else if (args[i] == "--data" && i + 1 < args.Length)
				data = Path.GetFullPath(args[++i]);
			// Unity seeds its random numbers anew at each start; --seed fixes them, so that a walk plays the same each time.
			else if (args[i] == "--seed" && i + 1 < args.Length)
				seed = int.Parse(args[++i]);

		Player.StartServer();
		try
		{
			Player.Setup(data);
			if (seed.HasValue)
				UnityEngine.Random.seed = seed.Value;
			Player.Begin();
			Console.WriteLine(Player.Screen());
			if (script != null)
			{
				foreach (string command in script.Split(';'))
					if (!Player.Execute(command.Trim()))
						break;
				return 0;
			}
			string line;
			while ((line = Console.ReadLine()) != null)
				if (!Player.Execute(line.Trim()))
					break;
		}
		finally
		{
			Player.StopServer();
		}
		return 0;
	}
}
