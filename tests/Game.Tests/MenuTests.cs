/*
 * Tests the two upgrade currencies in the menu. Hearts, earned by tapping the scene, buy levels of
 * the tap row (the oasis level). Gems buy a skill level through a purchase popup. The first test
 * traces prices and tap payouts through the x1, x10 and x100 purchase scopes and across a land
 * change. The second test raises the oasis level until a skill row unlocks, then buys from it with
 * gems. Heart amounts are BigInteger values and are compared as strings.
 */
using ScottGarland;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameHost;

public class MenuTests
{
	const string Menu = "Canvas/StaticPanel/Left/Panel_Menu";
	const string Row = Menu + "/Panel_List/Scroll/Content/Panel";
	/// <summary>
	/// ScottGarland BigInteger values are compared through ToString in the assertions below.
	/// </summary>
	static BigInteger Hearts => CalcSystem.Instance.SAVE_HEART;
	/// <summary>
	/// Each tap runs three frames so its payout is credited before the next reading.
	/// </summary>
	static void Tap() { Engine.Tap(400, 300); Engine.RunFrames(3); }
	static string SceneName() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;

	[Fact]
	public void HeartsBuyTapLevelsAndATapThenPaysMore()
	{
		GameHost.Boot();
		OpenMenu();

		// Too few hearts: the tap row is not pressable and a press changes nothing.
		Assert.Equal("5", Txt(Row + "[0]/Button/BtnTxt"));
		Assert.False(Pressable(Row + "[0]/Button"));
		// Pressing a row that is not pressable must leave the level at 1 and the hearts at 0.
		GameHost.Click(Row + "[0]/Button");
		Assert.Equal(1, GameScene.Instance.OASIS_LV);
		Assert.Equal("0", Hearts.ToString());

		// Seven taps at one heart each give 7. The level-2 price of 5 leaves 2, and at level 2 one
		// tap pays 2, which gives the 4 checked below.
		for (int i = 0; i < 7; i++) Tap();
		Assert.Equal("7", Hearts.ToString());
		Assert.True(Pressable(Row + "[0]/Button"));
		GameHost.Click(Row + "[0]/Button");
		Assert.Equal("2", Hearts.ToString());
		Assert.Equal(2, GameScene.Instance.OASIS_LV);
		Assert.Contains("Lv.2", Txt(Row + "[0]/Nametxt"));
		Assert.Contains("2", Txt(Menu + "/Panel_SubInfo/objOasis/Text_Tap"));
		Tap();
		Assert.Equal("4", Hearts.ToString());

		// Scope x10 buys ten levels at once, at the price shown (past the land change at level 10).
		GameHost.Click(Menu + "/Panel_SubInfo/Unit_btn");
		Assert.Contains("x10", Txt(Menu + "/Panel_SubInfo/Unit_btn/Btn_Text"));
		// The price is parsed from the button text, so the purchase follows what the x10 scope
		// shows; the next line pins that value at 123.
		var cost = new BigInteger(Txt(Row + "[0]/Button/BtnTxt"));
		Assert.Equal("123", cost.ToString());
		while (Hearts < cost) Tap();
		var before = Hearts;
		GameHost.Click(Row + "[0]/Button");
		// Ten levels from level 2 give 12, and the hearts must drop by exactly the shown cost.
		Assert.Equal(12, GameScene.Instance.OASIS_LV);
		Assert.Equal((before - cost).ToString(), Hearts.ToString());
		// Passing level 10 loads another scene, so the test waits up to 10 for Land_02 and the
		// in-game state before reading the tap payout.
		GameHost.Until(() => SceneName() == "Land_02" && SuperManager.ins.EVENT_TYPE == EVENT_TYPE.INGAME, 10);
		Assert.Equal("48", Heart.TapHeart.ToString());

		// Each press moves the scope on: x10, then x100, then back to x1.
		OpenMenu();
		GameHost.Click(Menu + "/Panel_SubInfo/Unit_btn");
		Assert.Contains("x100", Txt(Menu + "/Panel_SubInfo/Unit_btn/Btn_Text"));
		GameHost.Click(Menu + "/Panel_SubInfo/Unit_btn");
		Assert.Contains("x1", Txt(Menu + "/Panel_SubInfo/Unit_btn/Btn_Text"));
		// This check is needed because "x1" is a substring of "x10" and "x100", so the Contains
		// above would also pass on those.
		Assert.DoesNotContain("x10", Txt(Menu + "/Panel_SubInfo/Unit_btn/Btn_Text"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void GemsBuyASkillLevelThroughItsPopup()
	{
		GameHost.Boot();
		// Gems and hearts are set directly, so the buys below need no tapping.
		CalcSystem.Instance.SAVE_GEM = 7;
		CalcSystem.Instance.SAVE_HEART = new BigInteger("1000");
		OpenMenu();
		// Three buys take the oasis from level 1 to 4, which is still too low for row 2.
		for (int i = 0; i < 3; i++) GameHost.Click(Row + "[0]/Button");
		Assert.False(Pressable(Row + "[2]/Button"));
		Assert.False(Shown("Canvas/StaticPanel/Panel_Skill/Skill1/Button"));

		// Oasis level 5 opens the cloud (102) at once, its row and its skill button; the waterhole (103) stays locked.
		GameHost.Click(Row + "[0]/Button");
		Assert.Equal(5, GameScene.Instance.OASIS_LV);
		Assert.True(Shown("Canvas/StaticPanel/Panel_Skill/Skill1/Button"));
		// Null means the lock overlay object is gone from the row, not only hidden.
		Assert.Null(Engine.FindPath(Row + "[2]/Disable"));
		Assert.True(Pressable(Row + "[2]/Button"));
		Assert.False(Pressable(Row + "[3]/Button"));
		Assert.NotNull(Engine.FindPath(Row + "[3]/Disable/RequiredTxt"));

		GameHost.Click(Row + "[2]/Button");
		Assert.Equal("5", Txt("Canvas/PopupPanel/Popup_Buy/Buy/Txt_Gems"));
		GameHost.Click("Canvas/PopupPanel/Popup_Buy/Buy");
		Assert.Null(Engine.FindPath("Canvas/PopupPanel/Popup_Buy"));
		Assert.Equal(2, GameScene.Instance.GetLevel(102));
		// 7 gems minus the shown price of 5 leaves 2.
		Assert.Equal("2", CalcSystem.Instance.SAVE_GEM.ToString());
		Assert.Contains("Lv.2", Txt(Row + "[2]/Nametxt"));
		// Two gems left: the next level is not pressable.
		Assert.False(Pressable(Row + "[2]/Button"));

		// The tap row's detail shows what a tap pays.
		GameHost.Click(Row + "[0]/DetailBtn");
		// The expected payout is read live from Heart.TapHeart, so this check follows any change
		// to the tap formula.
		Assert.Contains(Heart.TapHeart.ToString(), Txt("Canvas/PopupPanel/Popup_DetailInfo/Txt_CommInfo"));
		Assert.NotNull(Engine.FindPath("Canvas/PopupPanel/Popup_DetailInfo/Obj_Quest/Txt_QuestUpLevel"));
		Assert.Empty(Engine.Errors);
	}
}
