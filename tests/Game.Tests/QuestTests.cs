using ScottGarland;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameHost;

public class QuestTests
{
	const string Menu = "Canvas/StaticPanel/Left/Panel_Menu";
	const string Row = Menu + "/Panel_List/Scroll/Content/QuestPanel[0]";
	const string Auto = Menu + "/QuestAutoPanel";

	static BigInteger Hearts => CalcSystem.Instance.SAVE_HEART;

	// A new player (with some gems), the Quest tab open.
	static void OpenQuestTab(int gems = 0)
	{
		GameHost.Boot();
		CalcSystem.Instance.SAVE_GEM = gems;
		OpenMenu(2);
	}

	static void TapUntil(int hearts)
	{
		for (int i = 0; i < 200 && Hearts < hearts; i++) { Engine.Tap(300, 600); Engine.RunFrames(2); }
	}

	[Fact]
	public void ALevelledQuestPaysItsHeartsWhenItsTimerEnds()
	{
		OpenQuestTab();
		// Too few hearts: neither the level nor the auto-collect can be bought.
		Assert.False(Pressable(Row + "/Button"));
		Assert.False(Pressable(Auto + "/Btn_Heart"));
		TapUntil(10);
		Assert.True(Pressable(Row + "/Button"));
		BigInteger before = Hearts;
		GameHost.Click(Row + "/Button");
		Assert.Equal(1, GameScene.Instance.GetLevel(200));
		Assert.Equal((before - 10).ToString(), Hearts.ToString());
		Assert.False(Shown(Row + "/ButtonIcon"));

		// The timer (5 s) runs out: the reward button shows; it pays the row's shown amount and starts the next round.
		GameHost.Wait(5.3);
		Assert.True(Shown(Row + "/ButtonIcon"));
		string shown = Engine.FindPath(Row + "/Infotxt").GetComponent<Text>().text;
		before = Hearts;
		GameHost.Click(Row + "/ButtonIcon");
		Assert.Contains("+" + (Hearts - before) + " ", shown);
		Assert.Equal("5", (Hearts - before).ToString());
		Assert.False(Shown(Row + "/ButtonIcon"));
		GameHost.Wait(1.2);
		Assert.False(Shown(Row + "/ButtonIcon"));
		Assert.NotEqual("00:00:00", Engine.FindPath(Row + "/Timetxt").GetComponent<Text>().text);
	}

	[Fact]
	public void BoughtAutoCollectPaysEachRoundWithNoPress()
	{
		OpenQuestTab(gems: 20);
		// Gems enough, but the quest is not levelled yet.
		Assert.False(Pressable(Auto + "/Btn_Gem"));
		TapUntil(10);
		GameHost.Click(Row + "/Button");
		Assert.True(Pressable(Auto + "/Btn_Gem"));
		Assert.False(Pressable(Auto + "/Btn_Heart"));

		// For gems, through the confirm popup.
		GameHost.Click(Auto + "/Btn_Gem");
		Assert.Equal("5", Engine.FindPath("Canvas/PopupPanel/Popup_BuyAuto/Info/Button/Text").GetComponent<Text>().text);
		GameHost.Click("Canvas/PopupPanel/Popup_BuyAuto/Info/Button");
		Assert.False(Shown("Canvas/PopupPanel/Popup_BuyAuto"));
		Assert.Equal("15", CalcSystem.Instance.SAVE_GEM.ToString());
		Assert.True(GameScene.Instance.GetAuto(200));
		// The panel moves on to the next quest, not levelled: nothing to buy.
		Assert.False(Pressable(Auto + "/Btn_Gem"));
		Assert.Contains("1/s", Engine.FindPath(Menu + "/Panel_SubInfo/objQuest/Text_Heart").GetComponent<Text>().text);

		// Two rounds (5 s each) pay by themselves; the reward button never shows.
		BigInteger before = Hearts;
		GameHost.Wait(5.2);
		Assert.False(Shown(Row + "/ButtonIcon"));
		Assert.Equal("5", (Hearts - before).ToString());
		GameHost.Wait(5);
		Assert.Equal("10", (Hearts - before).ToString());
	}

	[Fact]
	public void WhenEveryQuestReachesTheBonusLevelAllQuestHeartsDouble()
	{
		OpenQuestTab();
		// Quests 201–209 at Lv. 10, quest 200 one level short of it, hearts enough for that level.
		for (int slot = 2; slot <= 10; slot++) GameScene.Instance.m_LvSave.SetQuestLv(slot, 10);
		GameScene.Instance.m_LvSave.SetQuestLv(1, 9);
		GameScene.Instance.RefreshQuestHeart();
		CalcSystem.Instance.SAVE_HEART = 1000;
		GameHost.Click(Menu + "/Panel_Buttons/Button1");
		GameHost.Click(Menu + "/Panel_Buttons/Button2");
		BigInteger heart = GameScene.Instance.GetQuestHeart(205);

		GameHost.Click(Row + "/Button");
		Assert.Equal(1, GameScene.Instance.m_LvSave.QuestBonus);
		Assert.Equal((heart * 2).ToString(), GameScene.Instance.GetQuestHeart(205).ToString());
		Assert.True(Shown("Canvas/PopupPanel/Panel_NoticeBonus"));
		GameHost.Until(() => !Shown("Canvas/PopupPanel/Panel_NoticeBonus"), 4);
	}
}
