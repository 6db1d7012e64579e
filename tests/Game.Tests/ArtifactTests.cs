/*
 * Boots the game through GameHost, taps the oasis and drives the Artifact tab to check that the
 * tap artifact unlocks after ten taps, is bought and raised with pieces, makes taps pay more, and
 * stops at its maximum level.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameHost;

// The Artifact tab: an artifact unlocks by play, is bought and raised with pieces, and its effect is in force.
public class ArtifactTests
{
	const string MenuButton = "Canvas/StaticPanel/Left/IconButton_Menu";
	const string Row = "Canvas/StaticPanel/Left/Panel_Menu/Panel_List/Scroll/Content/ArtifactPanel[1]"; // 401, the tap artifact
	const string Notice = "Canvas/PopupPanel/Popup_Notice";

	static GameObject Find(string path) { return Engine.FindPath(path); }
	static bool Pressable { get { return Find(Row + "/Btn").GetComponent<Button>().interactable; } }
	/// <summary>
	/// Reads -1 while the artifact is locked and 0 once it is unlocked but not yet bought.
	/// </summary>
	static int Level { get { return GameScene.Instance.GetArtifactLevel(ArtifactTabIndex2.Artifact02); } }

	// Hearts gained by five taps on the oasis.
	static long FiveTaps()
	{
		// SAVE_HEART goes through its string form so the hearts gained can be found by subtracting
		// two longs.
		long before = long.Parse(CalcSystem.Instance.SAVE_HEART.ToString());
		for (int i = 0; i < 5; i++) { Engine.Tap(500, 400); Engine.RunFrames(3); }
		return long.Parse(CalcSystem.Instance.SAVE_HEART.ToString()) - before;
	}

	[Fact]
	public void TappingUnlocksTheTapArtifactAndBuyingItMakesATapPayMore()
	{
		GameHost.Boot();
		GameHost.Until(() => Find(MenuButton) != null, 5);
		long plain = FiveTaps();
		Assert.True(plain > 0);
		FiveTaps(); // the tenth tap unlocks it
		GameHost.Until(() => Find(Notice) != null, 2);
		Assert.Equal("cn: Sand Glove", Find(Notice + "/Txt_Name").GetComponent<Text>().text);
		GameHost.Click(Notice + "/Btn_OK");
		Assert.Equal(0, Level);

		CalcSystem.Instance.SAVE_PIECE = 5; // pieces come from rebirths and explorations
		OpenMenu(4);
		Assert.True(Pressable);
		GameHost.Click(Row + "/Btn");
		Assert.Equal(1, Level);
		// The first level cost 2 pieces: 5 - 2 = 3.
		Assert.Equal("3", CalcSystem.Instance.SAVE_PIECE.ToString());
		GameHost.Click(MenuButton);
		// At level 1, five taps must pay at least twice the five plain taps measured before the
		// unlock.
		Assert.True(FiveTaps() >= 2 * plain);
	}

	[Fact]
	public void ALockedArtifactCannotBeBoughtNorOneAtItsMaximumRaised()
	{
		GameHost.Boot();
		CalcSystem.Instance.SAVE_PIECE = 100;
		OpenMenu(4);
		Assert.False(Pressable);
		GameHost.Click(Row + "/Btn");
		Assert.Equal(-1, Level);
		Assert.True(Find(Row + "/Disable/UnlockTxt") != null);

		GameScene.Instance.SetArtifactLevel(ArtifactTabIndex2.Artifact02, 2); // one short of its maximum (3)
		// The menu panel is redrawn so the row shows the level that was just set directly.
		UIControlManager.Instance.UpdatePanelMenu();
		GameHost.Click(Row + "/Btn");
		Assert.Equal(3, Level);
		// Going from level 2 to 3 cost 3 pieces (100 - 3 = 97); the next press leaves both the
		// level and the pieces as they are.
		Assert.Equal("97", CalcSystem.Instance.SAVE_PIECE.ToString());
		Assert.False(Pressable);
		Assert.Equal("cn: MAX", Find(Row + "/Btn/BtnTxt").GetComponent<Text>().text);
		GameHost.Click(Row + "/Btn");
		Assert.Equal(3, Level);
		Assert.Equal("97", CalcSystem.Instance.SAVE_PIECE.ToString());
	}
}
