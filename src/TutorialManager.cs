using UnityEngine;

/// <summary>
/// The picture guide (Panel_Tutorial) that the options window replays; Back or Close hides it.
/// </summary>
public class TutorialManager : WindowPanel
{
	public void ShowTutorial()
	{
		Util.Find_N_Active(TR, "Popup_Tutorial", true);
		Open();
	}
}
