using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameHost;

// The Heart and Shop tabs: rewarded ads, heart-shop items bought for gems, store purchases and their restore.
public class ShopTests
{
	const string Menu = "Canvas/StaticPanel/Left/Panel_Menu/";
	const string List = Menu + "Panel_List/Scroll/Content/";


	static GameObject Find(string path) { return Engine.FindPath(path); }

	static long Hearts { get { return long.Parse(CalcSystem.Instance.SAVE_HEART.ToString()); } }
	static int Gems { get { return int.Parse(CalcSystem.Instance.SAVE_GEM.ToString()); } }

	[Fact]
	public void FreeGemAdPaysOnceThenWaitsOutItsCooldown()
	{
		GameHost.Boot();
		OpenMenu(6);
		string btn = List + "GemShopPanel[0]/Btn";
		GameHost.Until(() => Find(btn).GetComponent<Button>().interactable, 5);
		int gems = Gems; // Heart.saveGems is static: a new save in the same process keeps the last one's gems
		// An ad asked for while it is not ready plays nothing and leaves the next one free to play.
		GameScene.Instance.ReadyAdsSetting(2, false);
		GameScene.Instance.ShowVideoAd(2);
		GameScene.Instance.ReadyAdsSetting(2, true);
		GameHost.Click(btn);
		GameHost.Until(() => Gems > gems, 2, true);
		Engine.RunFrames(10);
		Assert.Equal(gems + 10, Gems);
		Assert.False(Find(btn).GetComponent<Button>().interactable);
		Assert.Matches("^00:0[0-5]$", Find(btn + "/BtnTxt").GetComponent<Text>().text);
		Assert.Equal("Popup_Notice", WindowPanel.list_modaless.Last().name);

		// A new land (rebirth, stage change) starts the game again; its ad still pays once.
		GameScene.Instance.ChangeScene("01");
		GameHost.Until(() => SuperManager.ins.EVENT_TYPE == EVENT_TYPE.INGAME, 10);
		GameHost.Wait(5.5);
		OpenMenu(6);
		GameHost.Until(() => Find(btn).GetComponent<Button>().interactable, 5);
		GameHost.Click(btn);
		GameHost.Until(() => Gems > gems + 10, 2, true);
		Engine.RunFrames(10);
		Assert.Equal(gems + 20, Gems);
	}

	[Fact]
	public void FreeHeartAdPaysOnceAndItsButtonWaitsOutTheCooldown()
	{
		GameHost.Boot();
		GameScene.Instance.LevelUpQuest(200); // the ad pays 600 s of the auto quests' hearts
		GameScene.Instance.SetQuestAuto(200);
		GameScene.Instance.RefreshQuestHeart();
		OpenMenu(5);
		string btn = List + "HeartShopPanel[0]/Btn";
		System.Func<bool> pressable = () => Find(btn).GetComponent<Button>().interactable;
		GameHost.Until(pressable, 5);
		long pay = long.Parse(GameScene.Instance.CalcAdHeart().ToString()), hearts = Hearts;
		Assert.True(pay > 0);
		GameHost.Click(btn);
		GameHost.Until(() => Hearts >= hearts + pay, 2, true);
		Engine.RunFrames(10);
		Assert.False(pressable());
		GameHost.Click(btn);
		GameHost.Wait(1);
		Assert.True(Hearts < hearts + 2 * pay);
		GameHost.Until(pressable, 6, true);

		// The free-gem ad's notice opens over the heart ad's: one OK closes it and takes the dark cover away.
		Assert.True(Shown("Canvas/PopupPanel/Popup_Notice"));
		GameHost.Click(Menu + "Panel_Buttons/Button6");
		int gems = Gems;
		GameHost.Until(() => Find(List + "GemShopPanel[0]/Btn").GetComponent<Button>().interactable, 5);
		GameHost.Click(List + "GemShopPanel[0]/Btn");
		GameHost.Until(() => Gems > gems, 2, true);
		GameHost.Click("Canvas/PopupPanel/Popup_Notice/Btn_OK");
		Assert.False(Shown("Canvas/PopupPanel/Popup_Notice") || Shown("Canvas/PopupPanel/obj_Cover"));
	}

	[Fact]
	public void HeartBoostCostsItsGemsAndDoublesATap()
	{
		GameHost.Boot();
		OpenMenu(5);
		string btn = List + "HeartShopPanel[3]/Btn";
		Assert.False(Find(btn).GetComponent<Button>().interactable); // no gems yet: nothing to buy with

		CalcSystem.Instance.SAVE_GEM = 15;
		UIControlManager.Instance.CheckBtnInteractable();
		GameHost.Click(btn);
		Assert.Equal("10", Find("Canvas/PopupPanel/Popup_Shop/B_Ok/T_Payment").GetComponent<Text>().text);
		var before = CalcSystem.Instance.TAP_HEART;
		GameHost.Click("Canvas/PopupPanel/Popup_Shop/B_Ok");
		Assert.Equal(5, Gems);
		Assert.True(GameScene.Instance.IS_HEART_BOOST);
		Assert.True(CalcSystem.Instance.TAP_HEART > before);
		Assert.False(Find(btn).GetComponent<Button>().interactable); // 5 gems left: too few for another
		// The boost's flight: the event object flies its path, its trail textured for the event.
		GameObject flyer = Find("SuperManager/Event_Flight/Flight(Clone)");
		Assert.NotNull(flyer.GetComponent<SWS.splineMove>().pathContainer);
		Assert.NotNull(flyer.GetComponent<ParticleSystemRenderer>().material.mainTexture);
	}

	[Fact]
	public void AGemPackPressGrantsNothingUnpaid()
	{
		GameHost.Boot();
		OpenMenu(6);
		BillingStandIn.Calls.Clear();
		int gems = Gems;
		GameHost.Click(List + "GemShopPanel[4]/Btn");
		GameHost.Wait(1);
		Assert.Contains(BillingStandIn.Calls, c => c.Contains("callStartPayment") && c.Contains("myoasis.100gem"));
		Assert.Equal(gems, Gems);
		Assert.Null(Find("Canvas/PopupPanel/Popup_Notice"));
	}

	[Fact]
	public void ATestRecordedPurchaseIsRestoredAtTheStart()
	{
		GameHost.Boot();
		// A request from outside the test process records nothing; only the test's own call does.
		using (var http = new System.Net.Http.HttpClient())
			http.PostAsync(GameServer.ServerStandIn.Start(), new System.Net.Http.FormUrlEncodedContent(new Dictionary<string, string>
				{ ["cmd"] = "payment_record", ["userid"] = SystemInfo.deviceUniqueIdentifier, ["product_id"] = "myoasis.100gem" })).Wait();
		GameServer.ServerStandIn.RecordPaid(SystemInfo.deviceUniqueIdentifier, "myoasis.600gem");
		GameHost.Boot(sameSave: true); // the player comes back: the start asks the server for purchases to restore
		GameHost.Until(() => OneWaySDK.Restored.Contains("myoasis.600gem"), 5, true);
		GameHost.Until(() => Find("Canvas/PopupPanel/Popup_Notice") != null, 3, true);
		Assert.Equal("cn: 600 Gems", Find("Canvas/PopupPanel/Popup_Notice/Txt_Name").GetComponent<Text>().text);
		Assert.DoesNotContain("myoasis.100gem", OneWaySDK.Restored);
	}
}
