/*
 * Login reward popup. Each time it is enabled it fills its title, info, gem and OK-button texts by
 * child path, so those paths must match the prefab hierarchy. ClosePopup closes it through
 * WindowPanel.
 */
using UnityEngine;
using UnityEngine.UI;
using ScottGarland;
using DG.Tweening;


public class LoginReward_Popup : WindowPanel
{
    // Use this for initialization
    void OnEnable()
    {
        SetData();
    }

    void SetData()
    {
        GameScene.Instance.SetText(Util.Find_N_Get<Text>(transform, "Title/Txt_Title"), 100128);
        GameScene.Instance.SetText(Util.Find_N_Get<Text>(transform, "Info/Txt_Info"), 100132);
        GameScene.Instance.SetText(Util.Find_N_Get<Text>(transform, "Info/Txt_Gem"), 100052);
        GameScene.Instance.SetText(Util.Find_N_Get<Text>(transform, "Title/Btn_ok/Btn_Text"), 100099);
    }

    public void ClosePopup()
    {
        Close(false);
    }
}
