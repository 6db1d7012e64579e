/*
 * Tests the oasis picker. It covers rebirth, which resets an owned land for pieces, and buying a
 * new land with pieces. OpenPicker opens the menu, requires the rebirth button to be pressable and
 * clicks it. The first test resets land 901 once the oasis level reaches the limit. It then waits
 * for the scene change and checks the reward, the cooldown and that both survive a reboot. The
 * second test checks that a land can only be bought with enough pieces.
 */
using ScottGarland;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameHost;

public class RebirthTests
{
	const string Menu = "Canvas/StaticPanel/Left/Panel_Menu";
	const string Rebirth = Menu + "/RebirthPanel/Btn_Reset";
	const string Picker = "Canvas/PopupPanel/Popup_OasisSelect";
	/// <summary>
	/// Paths append to this prefix: "OasisItem" is the first slot, and the cloned slots are
	/// addressed by index.
	/// </summary>
	const string Slots = Picker + "/Scroll/Viewport/Content/";
	static string SceneName() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;

	static void OpenPicker()
	{
		OpenMenu();
		Assert.True(Pressable(Rebirth));
		GameHost.Click(Rebirth);
	}

	[Fact]
	public void StartingOverOnALandPaysPiecesAndStartsTheCooldown()
	{
		GameHost.Boot();
		// Hearts start at 50 so the reset visibly brings them to 0.
		CalcSystem.Instance.SAVE_HEART = 50;
		GameScene.Instance.OASIS_LV = 4;
		OpenPicker();
		// Below the rebirth level an owned land cannot be reset.
		Assert.False(Pressable(Slots + "OasisItem/Btn"));
		Assert.NotNull(Engine.FindPath(Slots + "OasisItem/Limit"));
		GameHost.Click(Picker + "/Close");

		GameScene.Instance.OASIS_LV = 5;
		// The menu is still open after the picker closes, so the rebirth button is clicked
		// directly at level 5.
		GameHost.Click(Rebirth);
		// The second owned land (901, Snow_) resets for 5^2.6/10 = 6 pieces.
		GameHost.Click(Slots + "OasisItem(Clone)[0]/Btn");
		// 5^2.6 is about 65.7; divided by 10 that is about 6.57, shown as 6, so the fraction is
		// dropped.
		Assert.Equal("6", Txt("Canvas/PopupPanel/Popup_Reset/Txt_Total"));
		GameHost.Click("Canvas/PopupPanel/Popup_Reset/Btn_Reset");
		// The reset loads Snow_01, and the test waits up to 10 for that scene to be in game.
		GameHost.Until(() => SceneName() == "Snow_01" && SuperManager.ins.EVENT_TYPE == EVENT_TYPE.INGAME, 10);

		Assert.Equal(1, GameScene.Instance.OASIS_LV);
		Assert.Equal("0", CalcSystem.Instance.SAVE_HEART.ToString());
		Assert.Equal("6", CalcSystem.Instance.SAVE_PIECE.ToString());
		Assert.Equal(901, GameScene.Instance.SELECT_LAND);
		Assert.Equal(1, GameScene.Instance.m_Achievement.ResetCount);
		// The remaining cooldown must lie between 1 second and the full reset period.
		Assert.InRange(GameScene.Instance.RESET_REMAIN_SEC, 1, Public_Argument.GET.OASIS_RESET_S);

		// During the cooldown the rebirth button is off and shows the time left.
		OpenMenu();
		Assert.False(Pressable(Rebirth));
		// The button text shows the remaining time with a colon instead of its label.
		Assert.Contains(":", Txt(Rebirth + "/Txt_Button"));
		Assert.Contains("Lv.1", Txt(Menu + "/Panel_List/Scroll/Content/Panel[0]/Nametxt"));

		// It was saved: back later on the same land, with the pieces and the cooldown.
		GameHost.Boot(sameSave: true);
		Assert.Equal("Snow_01", SceneName());
		Assert.Equal("6", CalcSystem.Instance.SAVE_PIECE.ToString());
		Assert.True(GameScene.Instance.RESET_REMAIN_SEC > 0);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ALandIsBoughtWithPiecesOnlyWhenThereAreEnough()
	{
		GameHost.Boot();
		CalcSystem.Instance.SAVE_PIECE = 9;
		OpenPicker();
		// The third land (902) is for sale at 10 pieces.
		Assert.NotNull(Engine.FindPath(Slots + "OasisItem(Clone)[1]/Disable"));
		GameHost.Click(Slots + "OasisItem(Clone)[1]/Btn");
		Assert.Equal("10", Txt("Canvas/PopupPanel/Popup_BuyLand/Info/Button/Text"));
		Assert.False(Pressable("Canvas/PopupPanel/Popup_BuyLand/Info/Button"));
		// The purchase button is not pressable, and pressing it must not add the land.
		GameHost.Click("Canvas/PopupPanel/Popup_BuyLand/Info/Button");
		Assert.DoesNotContain(902, GameScene.Instance.has_land);
		GameHost.Click("Canvas/PopupPanel/Popup_BuyLand/Close");

		CalcSystem.Instance.SAVE_PIECE = 12;
		GameHost.Click(Slots + "OasisItem(Clone)[1]/Btn");
		Assert.True(Pressable("Canvas/PopupPanel/Popup_BuyLand/Info/Button"));
		GameHost.Click("Canvas/PopupPanel/Popup_BuyLand/Info/Button");
		Assert.Contains(902, GameScene.Instance.has_land);
		// 12 pieces minus the price of 10 leaves 2.
		Assert.Equal("2", CalcSystem.Instance.SAVE_PIECE.ToString());
		// The picker shows it owned now.
		Assert.Null(Engine.FindPath(Slots + "OasisItem(Clone)[1]/Disable"));
		Assert.Empty(Engine.Errors);
	}
}
