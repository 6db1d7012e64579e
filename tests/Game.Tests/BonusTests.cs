using System;
using System.IO;
using UnityEngine;
using Xunit;
using static GameHost;

public class BonusTests
{
	static string Hearts => CalcSystem.Instance.SAVE_HEART.ToString();
	static string Gems => CalcSystem.Instance.SAVE_GEM.ToString();
	const string LoginBtn = "Canvas/StaticPanel/Right/IconButton_Login";

	[Fact]
	public void ComingBackAfterTheBonusTimeCreditsTheAutoQuestHeartsAway()
	{
		GameHost.Boot();
		// An auto quest (quest 1 at level 1, auto on), saved by the game; then the save is made 10 minutes old.
		GameScene.Instance.m_LvSave.SetQuestLv(1, 1);
		GameScene.Instance.SetQuestAuto(200);
		GameScene.Instance.GameSave(true);
		ES2.Save<DateTime>(CWebManager.Instance.CLIENT_T.AddSeconds(-600), ES2EX.GetTag("saveTime"));

		GameHost.Boot(sameSave: true);
		string before = Hearts;
		GameHost.Wait(3.5);	// the popup opens 3 s after the start (Invoke "OpenBonusPopup")
		Assert.True(Shown("Canvas/PopupPanel/Popup_Bonus"));
		var bonus = GameScene.Instance.g_TotalBonus;
		Assert.True(GameScene.Instance.g_ElapsedTime >= 590);
		Assert.Equal((GameScene.Instance.GetQuestHeartPerSec(200) * GameScene.Instance.g_ElapsedTime).ToString(), bonus.ToString());
		Assert.True(CalcSystem.Instance.SAVE_HEART >= new ScottGarland.BigInteger(before) + bonus);	// (the auto quest pays too)

		// The ad doubles it: the bonus is credited again and the reward popup replaces the bonus popup.
		before = Hearts;
		GameHost.Click("Canvas/PopupPanel/Popup_Bonus/Info/Default/Btn_Bonus_Ads");
		GameHost.Until(() => Shown("Canvas/PopupPanel/Popup_BonusReward"), 2);
		Assert.False(Shown("Canvas/PopupPanel/Popup_Bonus"));
		Assert.True(CalcSystem.Instance.SAVE_HEART >= new ScottGarland.BigInteger(before) + bonus);

		// The same when the app comes back from the background 10 minutes later.
		GameHost.Click("Canvas/PopupPanel/Popup_BonusReward/Title/Btn_ok");
		Engine.Pause(true);
		ES2.Save<DateTime>(CWebManager.Instance.CLIENT_T.AddSeconds(-600), ES2EX.GetTag("saveTime"));
		Engine.Pause(false);
		GameHost.Wait(3.5);
		Assert.True(Shown("Canvas/PopupPanel/Popup_Bonus"));
		Assert.True(GameScene.Instance.g_ElapsedTime >= 590);
	}

	[Fact]
	public void Artifact20AddsItsPercentOnceToTheAutoQuestsOfflineAndAdHearts()
	{
		GameHost.Boot();
		var game = GameScene.Instance;
		foreach (int quest in new[] { 200, 201, 202 }) { game.LevelUpQuest(quest); game.SetQuestAuto(quest); }
		game.RefreshQuestHeart();
		game.m_ArtifactData.Artifact20Lv = 1;
		game.m_ArtifactData.Artifact20Effect = 50;
		var perSec = game.GetQuestHeartPerSec(200) + game.GetQuestHeartPerSec(201) + game.GetQuestHeartPerSec(202);

		game.g_ElapsedTime = 600;
		game.RewardRest();
		var rest = perSec * 600;
		Assert.Equal((rest + rest * 50 / 100).ToString(), game.g_TotalBonus.ToString());

		var ad = perSec * Table.Data_ShopHeart[500].Option;
		Assert.Equal(Public_Argument.GET.CalcEventValue(ad + ad * 50 / 100).ToString(), game.CalcAdHeart().ToString());
	}

	[Fact]
	public void TheLoginGiftComesOnceAServerDay()
	{
		GameHost.Boot();
		GameHost.Until(() => Shown(LoginBtn), 5);
		string gems = Gems;
		GameHost.Click(LoginBtn);
		Assert.True(Shown("Canvas/PopupPanel/Popup_Login"));
		Assert.False(Shown(LoginBtn));
		Assert.Equal((new ScottGarland.BigInteger(gems) + 20).ToString(), Gems);

		// Back the same day: no button.
		GameHost.Boot(sameSave: true);
		GameHost.Wait(2);
		Assert.False(Shown(LoginBtn));

		// Back the next day (the last gift dated yesterday): the button again.
		ES2.Save<int>(CWebManager.Instance.GetServerDateKey(-1), ES2EX.GetTag("loginDate"));
		GameHost.Boot(sameSave: true);
		GameHost.Until(() => Shown(LoginBtn), 5);
	}

	[Fact]
	public void TheChestsAdPaysItsRewardAndTheChestGoes()
	{
		GameHost.Boot();
		GameObject chest = null;
		GameHost.Until(() => (chest = GameObject.Find("chest01")) != null && chest.activeInHierarchy, 10);
		string gems = Gems, hearts = Hearts;
		// Tapping the chest: the world raycast finds an object named "chest…" and opens this popup (GameScene.TouchScreen).
		UIControlManager.Instance.ShowChild("Popup_Treasure", true, false);
		GameHost.Click("Canvas/PopupPanel/Popup_Treasure/Info/Btn_Treasure_Ads");
		GameHost.Until(() => Shown("Canvas/PopupPanel/Popup_TreasureReward"), 2);
		GameHost.Wait(0.2);
		Assert.False(Shown("Canvas/PopupPanel/Popup_Treasure"));
		Assert.True(Gems != gems || Hearts != hearts, "no reward paid");
		Assert.NotEmpty(Engine.FindPath("Canvas/PopupPanel/Popup_TreasureReward/Info/Txt_Reward").GetComponent<UnityEngine.UI.Text>().text);
		Assert.False(chest.activeSelf);
	}
	[Fact]
	public void EscapeAsksBeforeQuittingAndYesQuitsWithTheGameSaved()
	{
		const string quit = "Canvas/PopupPanel/Popup_Quit";
		GameHost.Boot();
		Engine.Key("escape"); Engine.RunFrames(2);
		GameHost.Click(quit + "/Info/Button_No");
		Assert.False(Shown(quit));
		Assert.False(Application.isQuitting);

		CalcSystem.Instance.AddMoney(77);
		string hearts = Hearts;
		Engine.Key("escape"); Engine.RunFrames(2);
		GameHost.Click(quit + "/Info/Button_Yes");
		Assert.True(Application.isQuitting);
		Application.isQuitting = false;
		Engine.Quit();	// the player then ends the game: OnApplicationQuit
		GameHost.Boot(sameSave: true);
		Assert.Equal(hearts, Hearts);
	}

	[Fact]
	public void TheReviewPopupOfALandChangeOpensTheMarketOrTheMail()
	{
		const string review = "Canvas/PopupPanel/Popup_Review/", menu = "Canvas/StaticPanel/Left/Panel_Menu/";
		const string row = menu + "Panel_List/Scroll/Content/Panel[0]/Button";
		GameHost.Boot();
		CalcSystem.Instance.SAVE_HEART = new ScottGarland.BigInteger("1000000");
		TextWriter console = Console.Out;
		var opened = new StringWriter();
		Console.SetOut(opened);
		try
		{
			// Ten levels at once pass the land change at Lv. 10: glad, then rate.
			OpenMenu();
			GameHost.Click(menu + "Panel_SubInfo/Unit_btn");
			GameHost.Click(row);
			GameHost.Until(() => Shown(review + "Btn_Yes"), 10);
			GameHost.Click(review + "Btn_Yes");
			GameHost.Click(review + "Btn_Yes");
			Assert.False(Shown(review + "Btn_Yes"));
			Assert.Contains("OpenURL: market://details?id=", opened.ToString());

			// The next land change (Lv. 25) asks again: not glad, then write.
			OpenMenu();
			GameHost.Click(row);
			GameHost.Click(menu + "Panel_SubInfo/Unit_btn");
			GameHost.Click(menu + "Panel_SubInfo/Unit_btn");
			for (int i = 0; i < 4; i++) GameHost.Click(row);
			GameHost.Until(() => Shown(review + "Btn_No"), 10);
			GameHost.Click(review + "Btn_No");
			Assert.DoesNotContain("mailto:", opened.ToString());
			GameHost.Click(review + "Btn_Yes");
			Assert.Contains("OpenURL: mailto:", opened.ToString());
			Assert.False(Shown(review + "Btn_Yes"));
		}
		finally { Console.SetOut(console); }
	}
}
