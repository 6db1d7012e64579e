/*
 * Treasure offer popup that fills its labels from fixed child paths each time it is enabled and
 * lets the player request a video ad.
 */
using UnityEngine;
using UnityEngine.UI;

public class Treasure_Popup : WindowPanel
{
    public Button Btn_Ad;

    void OnEnable()
    {
        SetData();
    }

    void SetData()
    {
        GameScene.Instance.SetText(Util.Find_N_Get<UnityEngine.UI.Text>(transform, "Title/Txt_Treasure_Title"),
            100135);
        GameScene.Instance.SetText(Util.Find_N_Get<UnityEngine.UI.Text>(transform, "Info/Txt_Treasure_Name"),
            100130);
        GameScene.Instance.SetText(Util.Find_N_Get<UnityEngine.UI.Text>(transform, "Info/Btn_Treasure_Ads/Btn_Text"),
            100129);
        GameScene.Instance.SetText(Util.Find_N_Get<UnityEngine.UI.Text>(transform, "Info/Txt_Treasure_Info"),
            100131);
        GameScene.Instance.SetText(Util.Find_N_Get<UnityEngine.UI.Text>(transform, "Info/Btn_Treasure_ok/Btn_Text"),
            100079);

        // ClickAd passes the same value 5 to ShowVideoAd, so the two calls are tied to each other.
        GameScene.Instance.CheckNAttachDisconnect(Btn_Ad, 5);
    }

    public void ClickAd()
    {
        // Only the click animation depends on Btn_Ad; the sound and the ad request run even when
        // it is null.
        if (Btn_Ad != null)
            Btn_Ad.GetComponent<Animator>().Play("Click");
        UIControlManager.Instance.TouchMenuSound();

        GameScene.Instance.ShowVideoAd(5);
    }

	public void ClosePopup()
	{
        Close();
    }
}
