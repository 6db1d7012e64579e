using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SaveTests
{
	const string Money = "Canvas/StaticPanel/Panel_Money/Text_Money";

	static string Hearts() { return Engine.FindPath(Money).GetComponent<Text>().text; }

	static void Restart()
	{
		GameHost.Boot(sameSave: true);
		GameHost.Until(() => Engine.FindPath(Money) != null);
	}

	// Taps for hearts and buys the oasis level 2 on the menu's first row.
	static void EarnAndLevelUp()
	{
		GameHost.Boot();
		GameHost.Until(() => Engine.FindPath(Money) != null);
		for (int i = 0; i < 9; i++) { Engine.Tap(300, 600); Engine.RunFrames(2); }
		GameHost.Click("Canvas/StaticPanel/Left/IconButton_Menu");
		GameHost.Click("Canvas/StaticPanel/Left/Panel_Menu/Panel_List/Scroll/Content/Panel[0]/Button");
		Assert.Equal(2, GameScene.Instance.OASIS_LV);
	}

	[Fact]
	public void QuitAndComeBackRestoresTheGame()
	{
		EarnAndLevelUp();
		string hearts = Hearts();
		int tutorial = ActTutoMgr.GET.TUTORIAL_ID;
		Assert.NotEqual("0", hearts);
		Engine.Quit();
		System.Threading.Thread.Sleep(2000);
		Restart();
		Assert.Equal(hearts, Hearts());
		Assert.Equal(2, GameScene.Instance.OASIS_LV);
		Assert.Equal(tutorial, ActTutoMgr.GET.TUTORIAL_ID);
		// The time away (the offline reward's base) is counted from the saved time.
		Assert.InRange(GameScene.Instance.g_ElapsedTime, 1, 10);
	}

	[Fact]
	public void WithTheMainSaveGoneTheBackupRestores()
	{
		EarnAndLevelUp();
		string hearts = Hearts();
		// Loading the save converts the currencies, which writes the backup copy.
		Engine.Quit();
		Restart();
		GameHost.Until(() => PlayerPrefs.HasKey("SaveData?tag=HeartData"));
		Engine.Quit();
		File.Delete(Path.Combine(GameHost.SaveDir, "SaveData"));
		Restart();
		Assert.Equal(hearts, Hearts());
		Assert.Equal(2, GameScene.Instance.OASIS_LV);
	}
}
