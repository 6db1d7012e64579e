/*
 * Each time it is enabled, fills the reward popup's title, info, gem and button labels, with the
 * gem line formatted from GameScene's g_TotalBonus. ClosePopup closes it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

//============ Define Class ===============

public class BonusPopup_Reward : WindowPanel
{
    private void OnEnable()
    {
        SetData();
    }
    private void SetData()
    {
        GameScene.Instance.SetText(Util.Find_N_Get<Text>(transform, "Title/Txt_Title"
            ), 100124);
        GameScene.Instance.SetText(Util.Find_N_Get<Text>(transform, "Info/Txt_Info"
            ), 100132);
        // The bonus is read only on enable, so a later change shows only after the popup is
        // enabled again.
        GameScene.Instance.SetText(Util.Find_N_Get<Text>(transform, "Info/Txt_Gem"
            ), 100063, new object[] { Public_Argument.GET.GetBigIntStr(GameScene.Instance.g_TotalBonus) } );
        GameScene.Instance.SetText(Util.Find_N_Get<Text>(transform, "Title/Btn_ok/Btn_Text"
            ), 100099);
    }

    public void ClosePopup()
    {
        Close(false);
    }
}
