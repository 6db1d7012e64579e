/*
 * Quit-confirmation window: each time it is enabled, its title, buttons and info labels are filled
 * from text keys, and Quit exits the application.
 */
#pragma warning disable 618

using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class QuitPopup : WindowPanel 
{
	void OnEnable ()
	{
		SetData();
	}

	void SetData ()
	{
		GameScene.Instance.SetText(Util.Find_N_Get<Text>(base.transform,"Title/Text"),100151);
		GameScene.Instance.SetText(Util.Find_N_Get<Text>(base.transform,"Info/Button_Yes/Text"),100149);
		GameScene.Instance.SetText(Util.Find_N_Get<Text>(base.transform,"Info/Button_No/Btn_Text"),100150);
		GameScene.Instance.SetText(Util.Find_N_Get<Text>(base.transform,"Info/Info_after"),100148);
	}

	public void Quit()
	{
		Application.Quit();
	}
}
