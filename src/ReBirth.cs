/*
 * Shows the rebirth panel and keeps its reset button in step with the remaining cooldown.
 * SetRebirthData fills the labels on the Oasis tab and shows a countdown on the button while time
 * remains. It then sets whether the button can be clicked. Clicking opens the oasis selection
 * popup with SetData(0).
 */
using UnityEngine;
using UnityEngine.UI;

public class ReBirth : MonoBehaviour
{
    static ReBirth instance;
    public GameObject Obj_Popup;
    public Text Txt_Name;
    public Text Txt_Info;
    public Text Txt_Button;
    public Image Icon;

    public Button Btn_Reset;
    public Button Btn_Detail;

    void Awake()
    {
        instance = this;
    }

    public void DisableRebirthPanle()
    {
        gameObject.SetActive(false);
    }

    public void SetRebirthData()
    {
        if (PanelMenu.CUR_TAB == MenuIndex.Oasis)
        {
            gameObject.SetActive(true);

            GameScene.Instance.SetText(Txt_Name, 100033);
			GameScene.Instance.SetText(Txt_Info, 100235);
			GameScene.Instance.SetText(Txt_Button, 100035);
        }
	
        // This check runs on every tab. Whenever RESET_REMAIN_SEC is above 0, it overwrites the
        // button label set above with the remaining time in the "mmss" pattern.
        if (GameScene.Instance.RESET_REMAIN_SEC > 0)
            SetResetTimeText(System.TimeSpan.FromSeconds(GameScene.Instance.RESET_REMAIN_SEC));

        CheckBtnInteractableReset();
    }

    public void SetResetTimeText(System.TimeSpan time)
    {
        Util.SetText(Txt_Button, Util.GetTimeString(time, "mmss"));
    }

    public void CheckBtnInteractableReset()
    {
        // The "New" marker follows UpdatePoint.IsPoint for the Oasis menu.
        Util.Find_N_Active(transform, "New", UpdatePoint.IsPoint(MenuIndex.Oasis, 1));
        Util.CheckAction(Btn_Reset, () =>
			{
				// The button becomes clickable only once the remaining time is 0 or less.
				Btn_Reset.interactable = GameScene.Instance.RESET_REMAIN_SEC <= 0;
			});
    }

    public void ClickeventRebirth()
    {
        Btn_Reset.GetComponent<Animator>().Play("Click");
        SoundManager.PlayEffect("levelup");
        var popup = UIControlManager.Instance.ShowChild<OasisSelect_Popup>("Popup_OasisSelect", true);
        popup.SetData(0);
    }
}
