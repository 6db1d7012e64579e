using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TutorialTests
{
	const string Panel = "Canvas/ActiveTutorialPanel";

	static string Step() { var p = Engine.FindPath(Panel + "/main_text"); return p == null ? null : p.GetComponent<Text>().text; }

	[Fact]
	public void AStepCompletesOnItsTriggerAndResumesAfterARestart()
	{
		GameHost.Boot();
		// The welcome step ends on its timer; the next asks for 5 hearts.
		GameHost.Until(() => Step() != null && Step().Contains("Tap to gather 5 hearts"));
		for (int i = 0; i < 5; i++) { Engine.Tap(300, 600); Engine.RunFrames(2); }
		GameHost.Until(() => Step().Contains("Raise the oasis to Lv. 2"), 2);
		// With the Oasis tab open the finger points at the first row's button.
		GameHost.OpenMenu();
		Assert.True(GameHost.Shown("Canvas/StaticPanel/Left/Panel_Menu/Panel_List/Scroll/Content/Panel[0]/Button/finger"));
		Engine.Quit();
		GameHost.Boot(sameSave: true);
		GameHost.Until(() => Step() != null);
		Assert.Contains("Raise the oasis to Lv. 2", Step());

		// The quest step shows the quest's level and its goal.
		ActTutoMgr.GET.TUTORIAL_ID = 5;
		UIControlManager.Instance.SetActiveTutorial(ActTutoMgr.GET.TUTORIAL);
		Assert.EndsWith("Raise the first quest to Lv. 1. (Lv. 0)", Step());
	}

	[Fact]
	public void SkipEndsTheTutorialForGood()
	{
		GameHost.Boot();
		GameHost.Until(() => Step() != null);
		GameHost.Click("Canvas/StaticPanel/Right/SkipTutorial");
		Assert.Null(Engine.FindPath(Panel));
		Assert.Null(Engine.FindPath("Canvas/StaticPanel/Right/SkipTutorial"));
		Engine.Quit();
		GameHost.Boot(sameSave: true);
		GameHost.Until(() => GameScene.Instance.isLoading);
		GameHost.Wait(3);
		Assert.Null(Engine.FindPath(Panel));
		Assert.Equal(-1, ActTutoMgr.GET.TUTORIAL_ID);
	}
}
