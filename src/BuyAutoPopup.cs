/*
 * Popup that shows a quest tab's auto-purchase gem cost and runs the caller's callback when the
 * buy button is pressed.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyAutoPopup : WindowPanel {

	private int index;
	private System.Action action;

	public void SetData(int idx, System.Action act = null) {
		index = idx;
		action = act;
		Text txt = Util.Find_N_Get<Text>(TR, "Info/Info_current");
		GameScene.Instance.SetText(txt, idx);
		txt = Util.Find_N_Get<Text>(TR, "Info/Button/Text");
		if(txt != null) {
			int need = Table.Data_Quest_Tab[idx].Auto_Gem;
			Util.SetText(txt, need.ToString());
		}
	}

	public void BuyGem() {
		if(action != null) { action(); }
	}
}
