using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;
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
		FreshStatics();
		Engine.Boot(typeof(GameScene).Assembly);
		Until(() => SuperManager.ins != null && SuperManager.ins.EVENT_TYPE == EVENT_TYPE.INGAME, 20);
		// The served values and the clock come over HTTP in real time, as a few frames of the game's play.
		Until(() => SuperManager.ins.dataManager.isArgument && CWebManager.Instance.CompleteLoad(), 5, true);
	}

	static readonly List<KeyValuePair<FieldInfo, Func<object>>> firstStatics = new List<KeyValuePair<FieldInfo, Func<object>>>();

	/// <summary>Notes the game's static fields as the test assembly loads, before any test runs game code
	/// (a collection that starts empty comes back as a new empty one).</summary>
	[ModuleInitializer]
	internal static void NoteFirstStatics()
	{
		foreach (Type t in typeof(GameScene).Assembly.GetTypes())
		{
			if (t.IsGenericTypeDefinition) continue;
			RuntimeHelpers.RunClassConstructor(t.TypeHandle);
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (f.IsLiteral || f.IsInitOnly) continue;
				object v = f.GetValue(null);
				Type vt = v == null ? null : v.GetType();
				Func<object> first = v is ICollection ? () => Activator.CreateInstance(vt) : () => v;
				firstStatics.Add(new KeyValuePair<FieldInfo, Func<object>>(f, first));
			}
		}
	}

	/// <summary>Each boot starts as a new process would: the game's static fields back to their first values.</summary>
	static void FreshStatics()
	{
		foreach (var kv in firstStatics) kv.Key.SetValue(null, kv.Value());
	}

	/// <summary>Runs frames until the condition holds, failing after the given seconds of game time (paced to the wall
	/// clock when <paramref name="realTime"/>, for what waits on the server).</summary>
	public static void Until(Func<bool> done, double seconds = 10, bool realTime = false)
	{
		for (int i = 0; i < seconds * 30; i++)
		{
			if (done()) return;
			Engine.RunSeconds(Engine.Step, realTime);
		}
		Assert.True(done(), "condition not reached; errors: " + string.Join("\n", Engine.Errors));
	}

	/// <summary>Runs frames for the given seconds of real time (the game's clocks read the wall clock).</summary>
	public static void Wait(double seconds) { Engine.RunSeconds(seconds, true); }

	public static bool Shown(string path) { return Engine.FindPath(path) != null; }
	public static string Txt(string path) { return Engine.FindPath(path).GetComponent<Text>().text; }
	public static bool Pressable(string path) { return Engine.FindPath(path).GetComponent<Button>().interactable; }

	/// <summary>Opens the HUD menu once the HUD is up, then the tab of that Panel_Buttons number (0: none).</summary>
	public static void OpenMenu(int tab = 0)
	{
		Until(() => Shown("Canvas/StaticPanel/Left/IconButton_Menu"), 5);
		Click("Canvas/StaticPanel/Left/IconButton_Menu");
		if (tab > 0) Click("Canvas/StaticPanel/Left/Panel_Menu/Panel_Buttons/Button" + tab);
	}

	public static void Click(string path) { Assert.True(Engine.Click(path), "nothing handled " + path); Engine.RunFrames(2); }
}
