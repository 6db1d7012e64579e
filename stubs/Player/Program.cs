// Stand-in for the Unity player (engine not available here): boots the game and runs commands from stdin.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

static class Program
{
	static int Main()
	{
		var game = Assembly.Load("Game");
		if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH")))
			Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", "./save");
		if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_SERVER_URL")))
		{
			var url = GameServer.ServerStandIn.Start();
			Environment.SetEnvironmentVariable("GAME_SERVER_URL", url);
		}
		Engine.Boot(game);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			var a = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
			if (a.Length == 0) continue;
			string arg = a.Length > 1 ? a[1].Trim() : null;
			try
			{
				switch (a[0].ToLowerInvariant())
				{
					case "wait": Engine.RunSeconds(double.Parse(arg, CultureInfo.InvariantCulture), true); break;
					case "tap":
						var xy = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
						Engine.Tap(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture));
						Engine.RunFrames(2);
						break;
					case "click":
						if (!Engine.Click(arg)) Console.WriteLine($"click {arg}: nothing handled it");
						Engine.RunFrames(2);
						break;
					case "key": Engine.Key(arg); Engine.RunFrames(2); break;
					case "show": Console.Write(Engine.Show(arg)); break;
					case "pause": Engine.Pause(true); break;
					case "resume": Engine.Pause(false); break;
					case "quit": Engine.Quit(); return 0;
					default: Console.WriteLine("unknown command: " + a[0]); break;
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine($"{a[0]}: {ex.Message}");
			}
			// Unity's Application.Quit ends the player by itself; here a set
			// Application.isQuitting only stops this loop once the current command has finished,
			// and Engine.Quit below then runs.
			if (Application.isQuitting) break;
			Console.Out.Flush();
		}
		Engine.Quit();
		return 0;
	}
}
