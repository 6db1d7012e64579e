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
		File.WriteAllText(Path.Combine(dir, "public_argument.json"), "{\"SEED_MAX\": \"7\"}");
		Environment.SetEnvironmentVariable("GAME_SERVER_DATA", dir);
		try
		{
			GameHost.Boot();
			Assert.True(SuperManager.ins.dataManager.isArgument);
			GameHost.Until(() => Engine.FindPath("Canvas/StaticPanel") != null);
			Assert.EndsWith("/7", HudText("Right/Seed/Text"));
			GameHost.Until(() => CWebManager.Instance.CompleteLoad());
			Assert.InRange((CWebManager.Instance.CLIENT_T - DateTime.Now).TotalSeconds, -5, 5);
			// The daily login check runs once the clock is synced: a new player is offered the reward.
			GameHost.Until(() => Engine.FindPath("Canvas/StaticPanel/Right/IconButton_Login") != null);
		}
		finally
		{
			Environment.SetEnvironmentVariable("GAME_SERVER_DATA", null);
		}
	}
}
