using System;
using ScottGarland;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SkillTests
{
	const string Cloud = "Canvas/StaticPanel/Panel_Skill/Skill1/";
	const string Money = "Canvas/StaticPanel/Panel_Money/Text_Money";
	static BigInteger Hearts => new BigInteger(Engine.FindPath(Money).GetComponent<Text>().text);
	static bool Pressable => Engine.FindPath(Cloud + "Button").GetComponent<Button>().interactable;
	static int ShownSeconds() { var t = Engine.FindPath(Cloud + "Time").GetComponent<Text>(); return t.enabled ? (int)TimeSpan.ParseExact(t.text, @"mm\:ss", null).TotalSeconds : -1; }

	static void Boot(bool sameSave = false)
	{
		GameHost.Boot(sameSave);
		GameHost.Until(() => Engine.FindPath(Money) != null);
	}

	[Fact]
	public void CloudPaysDuringItsRunThenCoolsDownAcrossARestart()
	{
		Boot();
		// The oasis level that opens the cloud (the oasis row's buy sets it so).
		GameScene.Instance.OASIS_LV = 5;
		GameHost.Until(() => Engine.FindPath(Cloud + "Button") != null);
		GameHost.Wait(0.2);
		var before = Hearts;
		var tap = CalcSystem.Instance.TAP_HEART;
		GameHost.Click(Cloud + "Button");
		Assert.NotNull(Engine.FindPath("SuperManager/Cloud"));
		Assert.False(Pressable);
		GameHost.Wait(1.1);
		// Cloud: VALUE (3 at level 1) taps a second, for RunTime 4 s; then CoolTime 10 s.
		Assert.InRange(int.Parse(((Hearts - before) / tap).ToString()), 3, 4);

		// Saved and read back on a device whose calendar is not the Gregorian one.
		var culture = System.Globalization.CultureInfo.CurrentCulture;
		System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("th-TH");
		try
		{
			Engine.Quit();
			Boot(sameSave: true);
		}
		finally { System.Globalization.CultureInfo.CurrentCulture = culture; }
		GameHost.Until(() => Engine.FindPath(Cloud + "Button") != null);
		GameHost.Wait(0.1);
		Assert.False(Pressable);
		Assert.NotNull(Engine.FindPath("SuperManager/Cloud"));
		for (int i = 0; i < 50 && Engine.FindPath("SuperManager/Cloud") != null; i++) GameHost.Wait(0.1);
		// The run's hearts are all paid and the cooldown is shown in full (restarted mid-run).
		Assert.Equal((before + tap * 12).ToString(), Hearts.ToString());
		Assert.InRange(ShownSeconds(), 9, 10);
		var paid = Hearts;
		GameHost.Click(Cloud + "Button");
		GameHost.Wait(0.5);
		Assert.Equal(paid.ToString(), Hearts.ToString());
		Assert.Null(Engine.FindPath("SuperManager/Cloud"));
		Assert.Empty(Engine.Errors);
	}
}
