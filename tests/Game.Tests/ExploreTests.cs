using ScottGarland;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameHost;

public class ExploreTests
{
	const string Menu = "Canvas/StaticPanel/Left/Panel_Menu";
	const string Row = Menu + "/Panel_List/Scroll/Content/ExploerPanel[0]";
	const string Slider = "Canvas/StaticPanel/Right/Panel_Explore_Slider";
	const string Reward = "Canvas/PopupPanel/Popup_Explore_Reward";

	static BigInteger Hearts => CalcSystem.Instance.SAVE_HEART;
	static BigInteger Pieces => CalcSystem.Instance.SAVE_PIECE;

	// The first exploration (goal 30 tap hearts, 15 s): its row starts it, the briefing's button (live after 2 s) sets it going.
	static void StartFirst()
	{
		GameHost.Boot();
		OpenMenu(3);
		GameHost.Click(Row + "/Btn");
		Assert.True(Shown("Canvas/PopupPanel/Panel_Explore"));
		GameHost.Wait(2.1);
		GameHost.Click("Canvas/PopupPanel/Panel_Explore/Button");
		Assert.False(Shown("Canvas/PopupPanel/Panel_Explore"));
		Assert.True(ExpProgress.ON);
		Assert.Equal("30", Txt(Slider + "/Goal_End"));
		Assert.False(Shown(Slider + "/Image/Button"));
	}

	static void Tap(int n) { for (int i = 0; i < n; i++) { Engine.Tap(300, 600); Engine.RunFrames(2); } }

	[Fact]
	public void EarningTheGoalCompletesTheRunAndItsRewardLevelsItUp()
	{
		StartFirst();
		Tap(10);
		Assert.Equal("10", Txt(Slider + "/Goal_Start"));
		Tap(20);
		Assert.Equal(ExpProgress.eSTATUS.Complete, ExpProgress.STATUS);
		BigInteger hearts = Hearts, pieces = Pieces;
		GameHost.Click(Slider + "/Image/Button");

		// Half the goal in hearts, the table's pieces; the popup tells it, at 100 % with the level-up mark.
		Assert.False(Shown(Slider));
		Assert.Equal("15", (Hearts - hearts).ToString());
		Assert.Equal("2", (Pieces - pieces).ToString());
		Assert.Equal("15", Txt(Reward + "/T_Money"));
		Assert.Equal("2", Txt(Reward + "/T_Gem"));
		Assert.True(Shown(Reward + "/obj_Levelup"));
		Assert.Equal(2, GameScene.Instance.GetLevel(300));
		Assert.False(ExpProgress.HAS_DATA);
	}

	[Fact]
	public void ARunGoesOnAfterARestartAndFailsWhenItsTimeRunsOut()
	{
		StartFirst();
		Tap(6);
		Engine.Quit();
		GameHost.Boot(sameSave: true);
		GameHost.Until(() => Shown(Slider), 5);
		GameHost.Wait(1.1);
		// Resumed: still running, with its progress and time left.
		Assert.True(ExpProgress.ON);
		Assert.Equal("6", Txt(Slider + "/Goal_Start"));
		Assert.False(Shown(Slider + "/Image/Button"));

		// Its time (15 s from the start) runs out: it fails, and the reward pays for the part done.
		for (int i = 0; i < 200 && ExpProgress.STATUS != ExpProgress.eSTATUS.Fail; i++) GameHost.Wait(0.1);
		Assert.Equal(ExpProgress.eSTATUS.Fail, ExpProgress.STATUS);
		BigInteger hearts = Hearts, pieces = Pieces;
		GameHost.Click(Slider + "/Image/Button");
		Assert.Contains("20%", Txt(Reward + "/T_Goal"));
		Assert.Equal("3", (Hearts - hearts).ToString());
		Assert.Equal("2", (Pieces - pieces).ToString());
		Assert.False(Shown(Reward + "/obj_Levelup"));
		Assert.Equal(1, GameScene.Instance.GetLevel(300));

		// Then its row waits out the cooldown (20 s), counting down.
		GameHost.Click(Reward + "/B_btn");
		OpenMenu(3);
		GameHost.Wait(1.1);
		Assert.False(Engine.FindPath(Row + "/Btn").GetComponent<Button>().interactable);
		Assert.Matches("^00:(19|20|18)$", Txt(Row + "/Btn/ExploerText"));
	}

	[Fact]
	public void StartingANewlyUnlockedExplorationClearsItsBadge()
	{
		GameHost.Boot();
		CalcSystem.Instance.SAVE_HEART = 1000;
		OpenMenu(3);
		Assert.False(Engine.FindPath(Menu + "/Panel_List/Scroll/Content/ExploerPanel[1]/Btn").GetComponent<Button>().interactable);
		// The oasis at Lv. 3 unlocks the second exploration, marked New.
		GameHost.Click(Menu + "/Panel_Buttons/Button1");
		GameHost.Click(Menu + "/Panel_List/Scroll/Content/Panel[0]/Button");
		GameHost.Click(Menu + "/Panel_List/Scroll/Content/Panel[0]/Button");
		Assert.Equal(3, GameScene.Instance.OASIS_LV);
		GameHost.Click(Menu + "/Panel_Buttons/Button3");
		string second = Menu + "/Panel_List/Scroll/Content/ExploerPanel[1]";
		Assert.True(Shown(second + "/New"));
		GameHost.Click(second + "/Btn");
		GameHost.Wait(2.1);
		GameHost.Click("Canvas/PopupPanel/Panel_Explore/Button");
		Assert.Equal(301, ExpProgress.INDEX);
		Assert.False(Shown(second + "/New"));
		Assert.False(Shown(Menu + "/Panel_Buttons/Button3/New"));
	}
}
