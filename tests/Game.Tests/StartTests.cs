using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests
{
	static string HudText(string path) { return Engine.FindPath("Canvas/StaticPanel/" + path).GetComponent<Text>().text; }

	[Fact]
	public void TheStartReachesTheGameWithTheHud()
	{
		GameHost.Boot();
		// The HUD comes on (and the title goes) when the land is shown.
		GameHost.Until(() => Engine.FindPath("Canvas/StaticPanel") != null && Engine.FindPath("Canvas/Title") == null);
		Assert.Equal(EVENT_TYPE.INGAME, SuperManager.ins.EVENT_TYPE);
		Assert.True(GameScene.Instance.isLoading);
		Assert.Equal("0", HudText("Panel_Money/Text_Money"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ServedValuesAndClockSyncAreInForce()
	{
		string dir = Path.Combine(Path.GetTempPath(), "game-tests", "served-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		File.WriteAllText(Path.Combine(dir, "public_argument.json"), "{\"SEED_MAX\": \"7\", \"SEED_RAND\": \"10000\"}");
		Environment.SetEnvironmentVariable("GAME_SERVER_DATA", dir);
		try
		{
			GameHost.Boot();
			Assert.True(SuperManager.ins.dataManager.isArgument);
			GameHost.Until(() => Engine.FindPath("Canvas/StaticPanel") != null);
			// They come after the HUD is first drawn: the seed count shows the served maximum from the next seed on.
			Engine.Tap(300, 600);
			GameHost.Until(() => HudText("Right/Seed/Text") == "1/7", 2);
			GameHost.Until(() => CWebManager.Instance.CompleteLoad());
			Assert.InRange((CWebManager.Instance.CLIENT_T - DateTime.Now).TotalSeconds, -5, 5);
			// The daily login check runs once the clock is synced: a new player is offered the reward.
			GameHost.Until(() => Engine.FindPath("Canvas/StaticPanel/Right/IconButton_Login") != null);

			// A request that a server leaves unanswered waits over frames; the game goes on meanwhile.
			var silent = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
			silent.Start();
			var clock = System.Diagnostics.Stopwatch.StartNew();
			string url = "http://127.0.0.1:" + ((System.Net.IPEndPoint)silent.LocalEndpoint).Port + "/";
			CWebManager.Instance.StartCoroutine(CWebManager.Instance.Send2(new System.Collections.Generic.List<string> { url }, null, null, 0, 1));
			Engine.RunFrames(3);
			Assert.True(clock.Elapsed.TotalSeconds < 5);
			silent.Stop();
		}
		finally
		{
			Environment.SetEnvironmentVariable("GAME_SERVER_DATA", null);
		}
	}
}
