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
		for (int i = 0; i < args.Length; i++)
			if (args[i] == "--script" && i + 1 < args.Length)
				script = args[++i];

		using (GameServer.Server server = new GameServer.Server(GameServer.Server.DefaultWww, Player.Port))
		{
			Player.Setup(Path.Combine(Path.GetTempPath(), "game-data-" + Guid.NewGuid().ToString("N")));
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
		return 0;
	}
}
