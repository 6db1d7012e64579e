using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Boots the game in-process through its own start, against the server stand-in, in a save folder.</summary>
public static class GameHost
{
	public static string SaveDir;

	/// <summary>Boots from a new save folder (or the same one when <paramref name="sameSave"/>), and runs until in game.</summary>
	public static void Boot(bool sameSave = false)
	{
		if (!sameSave || SaveDir == null)
			SaveDir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(SaveDir);
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", SaveDir);
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", GameServer.ServerStandIn.Start());
		Engine.Boot(typeof(GameScene).Assembly);
		Until(() => SuperManager.ins != null && SuperManager.ins.EVENT_TYPE == EVENT_TYPE.INGAME, 20);
	}

	/// <summary>Runs frames until the condition holds, failing after the given seconds of game time.</summary>
	public static void Until(Func<bool> done, double seconds = 10)
	{
		for (int i = 0; i < seconds * 30; i++)
		{
			if (done()) return;
			Engine.Frame();
		}
		Assert.True(done(), "condition not reached; errors: " + string.Join("\n", Engine.Errors));
	}

	/// <summary>Runs frames for the given seconds of real time (the game's clocks read the wall clock).</summary>
	public static void Wait(double seconds) { Engine.RunSeconds(seconds, true); }

	public static void Click(string path) { Assert.True(Engine.Click(path), "nothing handled " + path); Engine.RunFrames(2); }
}
