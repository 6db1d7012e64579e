using ScottGarland;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WorldTests
{
	const string Notes = "Canvas/StaticPanel/Panel_Notes/";
	static bool On(string name) => Engine.FindPath("SuperManager/" + name) != null;

	static void Boot(bool sameSave = false)
	{
		GameHost.Boot(sameSave);
		GameHost.Until(() => Engine.FindPath(Notes + "Note_C") != null && (On("DayLight") || On("NightLight")));
	}

	static void Play(string tune)
	{
		foreach (char c in tune) GameHost.Click(Notes + "Note_" + char.ToUpper(c));
	}

	[Fact]
	public void ATuneChangesTheWeatherOrDaytimeAndARestartKeepsIt()
	{
		Boot();
		Play("dbdb");
		Assert.True(GameHost.Shown(Notes + "Note_D/Glow"));
		GameHost.Until(() => On("Rain"));
		// A key's glow goes after a while.
		GameHost.Until(() => !GameHost.Shown(Notes + "Note_D/Glow") && !GameHost.Shown(Notes + "Note_B/Glow"), 3);
		Play("azaz");
		GameHost.Until(() => On("NightLight"));
		Assert.False(On("DayLight"));
		Assert.Equal("", GameScene.Instance.SoundNote);
		// A rainbow shows by day only: its tune at night changes nothing.
		Play("gege");
		Engine.RunFrames(3);
		Assert.True(On("Rain") && !On("Rainbow"));
		Assert.Empty(Engine.Errors);

		Boot(sameSave: true);
		GameHost.Until(() => On("Rain") && On("NightLight"));
		Assert.False(On("DayLight"));
	}

	[Fact]
	public void TheNextTrackButtonPlaysTheNextTrackForTheLanguageWithItsDayWeatherAndTitle()
	{
		Boot();
		var game = GameScene.Instance;
		Play("dbdb");
		GameHost.Until(() => On("Rain"));
		GameHost.Click(Notes + "IconButton_Jukebox");
		Assert.Equal(801, game.BG_MUSIC);
		// Track 801 is a sunny day one.
		Engine.RunFrames(2);
		Assert.True(On("DayLight") && !On("Rain"));
		Assert.Equal(EditText.Text(801), Engine.FindPath("Canvas/StaticPanel/Left/Panel_Dialog/Txt_Dialog").GetComponent<Text>().text);

		// 807 is for Korean only, 808 for every other language; after the last comes the first.
		while (game.BG_MUSIC != 806) GameHost.Click(Notes + "IconButton_Jukebox");
		GameHost.Click(Notes + "IconButton_Jukebox");
		Assert.Equal(LanguageSetting.GetSystemLang() == SystemLanguage.Korean ? 807 : 808, game.BG_MUSIC);
		while (game.BG_MUSIC != 800) GameHost.Click(Notes + "IconButton_Jukebox");
		Assert.Empty(Engine.Errors);
	}

	// The land scene's object a bubble sits on: tagged "Event", with a collider and an "Event" child.
	static EventImageController SupplyEventObject()
	{
		var root = new GameObject("Palm") { tag = GameScene.EVENT_TAG };
		root.AddComponent<BoxCollider>();
		var ev = new GameObject(GameScene.EVENT_TAG);
		ev.transform.SetParent(root.transform);
		var ctrl = ev.AddComponent<EventImageController>();
		Engine.RunFrames(2);
		return ctrl;
	}

	[Fact]
	public void AMusicBubblePaysWhenItsTuneIsPlayedAndAChatBubbleWhenTapped()
	{
		Boot();
		var game = GameScene.Instance;
		// With no tagged object nothing spawns.
		Assert.Null(game.SetEventMusic());
		// Artifacts 17 and 19 add their effect to each try's chance, not to the chance kept for later tries.
		game.m_ArtifactData.Artifact17Lv = game.m_ArtifactData.Artifact19Lv = 1;
		game.m_ArtifactData.Artifact17Effect = game.m_ArtifactData.Artifact19Effect = 10;
		game.CheckEventMusic();
		game.CheckEventDialog();
		Assert.Equal(50, game.g_EventMusicChance);
		Assert.Equal(50, game.g_EventDialogChance);

		var ctrl = SupplyEventObject();
		Assert.Same(ctrl, game.SetEventMusic());
		Assert.True(ctrl.isMusic && ctrl.gameObject.activeSelf);
		string tune = Table.Data_MusicCode[ctrl.GetMusicIndex()].Code;
		var reward = (Heart.TapHeart + Heart.SeedValue + game.GetTotalHeartPerSec()) * 30;
		var before = CalcSystem.Instance.SAVE_HEART;
		ctrl.Selected();
		Assert.NotNull(Engine.FindPath("ObjectNotes"));
		Play(tune.Substring(0, tune.Length - 1));
		Assert.True(ctrl.isMusic);
		Play(tune.Substring(tune.Length - 1));
		GameHost.Until(() => !ctrl.isMusic);
		Assert.True(CalcSystem.Instance.SAVE_HEART - before >= reward);
		Assert.Equal(1, game.m_Achievement.PlayNoteCount);
		Assert.False(ctrl.gameObject.activeSelf);

		// The paid music bubble's timeout (20 s) does not close the chat bubble given to it next.
		game.g_EventEndDialog = 30;
		Assert.Same(ctrl, game.SetEventDialog());
		Engine.RunSeconds(21);
		Assert.True(ctrl.isDialog && ctrl.gameObject.activeSelf);
		reward = (Heart.TapHeart + Heart.SeedValue + game.GetTotalHeartPerSec()) * 10;
		before = CalcSystem.Instance.SAVE_HEART;
		ctrl.Selected();
		Assert.True(CalcSystem.Instance.SAVE_HEART - before >= reward);
		Assert.Equal(1, game.m_Achievement.TapDialogCount);
		Assert.False(ctrl.isDialog || ctrl.gameObject.activeSelf);
		var chat = Engine.FindPath("Canvas/Chat") ?? Engine.FindPath("Canvas/ChatAd");
		Assert.NotEmpty(chat.transform.Find("Text").GetComponent<Text>().text);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void RaisingTheOasisAndTappingReportTheAchievementsOfTheirTableRows()
	{
		Boot();
		Social.Reported.Clear();
		CalcSystem.Instance.SAVE_HEART = new BigInteger("1000000");
		GameHost.Click("Canvas/StaticPanel/Left/IconButton_Menu");
		GameHost.Click("Canvas/StaticPanel/Left/Panel_Menu/Panel_Buttons/Button1");
		GameHost.Click("Canvas/StaticPanel/Left/Panel_Menu/Panel_List/Scroll/Content/Panel[0]/Button");
		Assert.Equal(2, GameScene.Instance.OASIS_LV);
		// Row 700 (oasis Lv. 2) is the first of the first group.
		Assert.Equal(new[] { GPGSIds.achievement1_1 }, Social.Reported);
		// Ten taps reach row 705, the first of the tap group.
		for (int i = 0; i < 10; i++) { Engine.Tap(300, 400); Engine.RunFrames(3); }
		Assert.Equal(new[] { GPGSIds.achievement1_1, GPGSIds.achievement2_1 }, Social.Reported);
		Assert.Empty(Engine.Errors);
	}
}
