/*
 * Tests the options panel: the effects toggle, the language picker, and cloud save and load. The
 * first two checks reboot with the same save, so each choice must come back from stored data.
 * OpenOptions polls for the HUD option icon and then clicks it. TextAt throws when a path is
 * missing, so a missing label fails the test at once.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameHost;

public class OptionTests
{
	const string Option = "Canvas/PopupPanel/Panel_Option";
	static string TextAt(string path) => Engine.FindPath(path).GetComponent<Text>().text;
	// The HUD turns on 2 s (real time) after the start (GameScene.OnUI).
	static void OpenOptions()
	{
		// The loop waits at most 25 times 0.2 s, which is 5 s. The click runs even if the icon
		// never showed.
		for (int i = 0; i < 25 && !Shown("Canvas/StaticPanel/Right/IconButton_Option"); i++) GameHost.Wait(0.2);
		GameHost.Click("Canvas/StaticPanel/Right/IconButton_Option");
	}

	[Fact]
	public void TheEffectsToggleMutesAndSurvivesARestart()
	{
		GameHost.Boot();
		OpenOptions();
		Assert.Equal("cn: Effects on", TextAt(Option + "/Btn_Effect/Txt_Effect"));
		GameHost.Click(Option + "/Btn_Effect");
		Assert.Equal("cn: Effects off", TextAt(Option + "/Btn_Effect/Txt_Effect"));
		// Muting sets the effect volume to 0 and clears the static AudioOptionPlayer.SOUND flag.
		// Both are checked because they are held in separate places.
		Assert.Equal(0f, SoundManager.Instance.m_EffectVolume);
		Assert.False(AudioOptionPlayer.SOUND);

		Engine.Quit();	// the game saves on quit
		// The checks below must come from the saved option, which is read back and applied to both
		// stores during the second boot.
		GameHost.Boot(sameSave: true);
		GameHost.Wait(1);
		Assert.False(GameScene.Instance.m_Option.IsEffectOn);
		Assert.Equal(0f, SoundManager.Instance.m_EffectVolume);
		Assert.False(AudioOptionPlayer.SOUND);
		OpenOptions();
		GameHost.Click(Option + "/Btn_Effect");
		// Switching effects back on restores a volume of 0.35, not the 0 it was muted to.
		Assert.Equal(0.35f, SoundManager.Instance.m_EffectVolume);
		Assert.True(AudioOptionPlayer.SOUND);
	}

	[Fact]
	public void ChoosingALanguageRewritesTheShownTextsAndIsKept()
	{
		GameHost.Boot();
		const string skip = "Canvas/StaticPanel/Right/SkipTutorial/text";
		GameHost.Until(() => Shown(skip), 5);
		Assert.Equal("cn: Skip tutorial", TextAt(skip));
		OpenOptions();
		GameHost.Click(Option + "/Btn_Lang");
		// Opening the language picker hides the options panel.
		Assert.False(Shown(Option));
		GameHost.Click("Canvas/PopupPanel/Panel_Lang/5");
		Assert.Equal("de: Skip tutorial", TextAt(skip));
		// The choice is stored under "Lang" as index 5; the default of -1 makes a missing key
		// fail.
		Assert.Equal(5, PlayerPrefs.GetInt("Lang", -1));

		// No quit comes first here, because the choice is already in PlayerPrefs.
		GameHost.Boot(sameSave: true);
		GameHost.Until(() => Shown(skip), 5);
		Assert.Equal("de: Skip tutorial", TextAt(skip));
	}

	[Fact]
	public void ACloudLoadBringsBackTheSavedHeartsAndLevels()
	{
		GameHost.Boot();
		var game = GameScene.Instance;
		CalcSystem.Instance.AddMoney(1234);
		game.m_LvSave.SetQuestLv(1, 2);
		game.m_LvSave.QuestBonus = 1;
		// The heart count is taken before the cloud save, after AddMoney, as the value the load
		// must restore.
		string hearts = CalcSystem.Instance.SAVE_HEART.ToString();
		OpenOptions();
		GameHost.Click(Option + "/Btn_CloudSave");
		GameHost.Until(() => Shown("Canvas/PopupPanel/Popup_CloudSave"), 5, true);
		GameHost.Click("Canvas/PopupPanel/Popup_CloudSave/Btn_ok");

		// Changes after the cloud save.
		CalcSystem.Instance.AddMoney(5000);
		game.m_LvSave.SetQuestLv(1, 5);
		game.m_LvSave.QuestBonus = 3;
		game.GameSave(true);

		GameHost.Click(Option + "/Btn_CloudLoad");
		GameHost.Until(() => Shown("Canvas/PopupPanel/Popup_CloudLoad"), 5, true);
		GameHost.Until(() => SuperManager.ins.EVENT_TYPE == EVENT_TYPE.INGAME, 10);
		GameHost.Wait(1);
		Assert.Equal(hearts, CalcSystem.Instance.SAVE_HEART.ToString());
		// The quest level set to 2 before the cloud save reads back through GetLevel(200).
		Assert.Equal(2, game.GetLevel(200));
		Assert.Equal(1, game.m_LvSave.QuestBonus);
	}
}
