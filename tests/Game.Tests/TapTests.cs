using System;
using ScottGarland;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TapTests
{
	const string Hud = "Canvas/StaticPanel/";
	const string SeedBtn = Hud + "Right/Seed/gage_bg/Button";
	static string Txt(string path) => Engine.FindPath(Hud + path).GetComponent<Text>().text;
	static BigInteger Hearts => new BigInteger(Txt("Panel_Money/Text_Money"));
	static float Gauge => Engine.FindPath(Hud + "Right/Seed/gage").GetComponent<Image>().fillAmount;
	static void Tap() { Engine.Tap(300, 400); Engine.RunFrames(3); }

	static void Boot(bool sameSave = false)
	{
		GameHost.Boot(sameSave);
		GameHost.Until(() => Engine.FindPath(Hud + "Panel_Money/Text_Money") != null);
	}

	[Fact]
	public void EachTapAddsTheTapValueAndSometimesASeed()
	{
		Boot();
		var tap = CalcSystem.Instance.TAP_HEART;
		int taps = GameScene.Instance.m_Achievement.TapCount;
		for (int i = 1; i <= 3; i++)
		{
			var before = Hearts;
			Tap();
			Assert.Equal((before + tap).ToString(), Hearts.ToString());
		}
		Assert.Equal(taps + 3, GameScene.Instance.m_Achievement.TapCount);
		var gain = Engine.FindPath(Hud + "Panel_Money/GetHearts");
		Assert.Equal("+" + tap, gain.transform.Find("Text").GetComponent<Text>().text);

		// Seeds come now and then, shown n/max, never past SEED_MAX.
		for (int i = 0; i < 60 && CalcSystem.Instance.SAVE_SEED == 0; i++) Tap();
		Assert.Equal(CalcSystem.Instance.SAVE_SEED + "/10", Txt("Right/Seed/Text"));
		CalcSystem.Instance.SAVE_SEED = 10;
		for (int i = 0; i < 20; i++) Tap();
		Assert.Equal("10/10", Txt("Right/Seed/Text"));
		// The "+hearts" effect is pooled: used again, never destroyed.
		Assert.False(gain == null);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheSeedButtonPaysHeartsOverTheRunAndGoesOnAfterARestart()
	{
		Boot();
		GameHost.Wait(0.5);
		// With no seeds the button is off and a press changes nothing.
		Assert.False(Engine.FindPath(SeedBtn).GetComponent<Button>().interactable);
		GameHost.Click(SeedBtn);
		Assert.Equal(0f, Gauge);
		Assert.Null(Engine.FindPath("SuperManager/Dandelion"));

		for (int i = 0; i < 100 && CalcSystem.Instance.SAVE_SEED < 2; i++) Tap();
		Assert.True(CalcSystem.Instance.SAVE_SEED >= 2);
		Social.Reported.Clear();
		GameHost.Click(SeedBtn);
		Assert.Equal("0/10", Txt("Right/Seed/Text"));
		Assert.Contains(GPGSIds.achievement3_1, Social.Reported);
		Assert.NotNull(Engine.FindPath("SuperManager/Dandelion"));
		Assert.InRange(Gauge, 0.9f, 1f);
		var before = Hearts;
		GameHost.Wait(2.2);
		Assert.True(Hearts >= before + CalcSystem.Instance.SEED_HEART * 2, Hearts + " after " + before);
		float gauge = Gauge;
		Assert.InRange(gauge, 0.01f, 0.95f);
		Assert.False(Engine.FindPath(SeedBtn).GetComponent<Button>().interactable);

		// Quit mid-run and come back: the run goes on (the closed seconds are paid) until its end.
		Engine.Quit();
		Boot(sameSave: true);
		GameHost.Wait(1.2);
		before = Hearts;
		GameHost.Wait(1.2);
		Assert.True(Hearts > before, Hearts + " after " + before);
		Assert.InRange(Gauge, 0.01f, gauge);

		// Closed for a minute (the saved times moved back): the run ended meanwhile, and only the
		// time up to its end is paid.
		Engine.Quit();
		before = Hearts;
		string pre = ES2EX.GetTag("SeedUpdate"), end = ES2EX.GetTag("SeedEnd");
		int ticks = (int)((ES2.Load<DateTime>(end) - ES2.Load<DateTime>(pre)).TotalSeconds / Public_Argument.GET.SEED_GAIN_TICK);
		ES2.Save(ES2.Load<DateTime>(pre).AddSeconds(-60), pre);
		ES2.Save(ES2.Load<DateTime>(end).AddSeconds(-60), end);
		Boot(sameSave: true);
		GameHost.Wait(0.5);
		Assert.Equal((before + CalcSystem.Instance.SEED_HEART * ticks).ToString(), Hearts.ToString());
		Assert.Equal(0f, Gauge);

		// A run that ends while the game is open pays every tick of its length, the last one too
		// (2 seeds at 1 s each, a tick a second: 2 ticks).
		Public_Argument.GET.SEED_P_COOL_S = 1;
		CalcSystem.Instance.SAVE_SEED = 2;
		CalcSystem.Instance.ShowSeed();
		before = Hearts;
		GameHost.Click(SeedBtn);
		GameHost.Wait(2.5);
		Assert.Equal((before + CalcSystem.Instance.SEED_HEART * 2).ToString(), Hearts.ToString());

		// Artifact 7 at a 100% effect: a run keeps half the seeds.
		GameScene.Instance.m_ArtifactData.Artifact7Lv = 1;
		GameScene.Instance.m_ArtifactData.Artifact7Effect = 100;
		CalcSystem.Instance.SAVE_SEED = 4;
		GameHost.Click(SeedBtn);
		Assert.Equal(2, CalcSystem.Instance.SAVE_SEED);
		Assert.Empty(Engine.Errors);
	}
}
