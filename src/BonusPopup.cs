/*
 * Shows a bonus popup with a heart total and its fixed localized labels, and credits that total to
 * the balance as soon as SetData runs. While the ad button is not interactable, Update rechecks it
 * with CheckNAttachDisconnect about every 3.3 seconds. ClickAd plays the button's click animation
 * and requests video ad 3.
 */
using ScottGarland;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

//============ Define Class ===============
public class BonusPopup : WindowPanel
{
    public Text Txt_Heart;
    public Button Btn_Ad;

    public void SetData(BigInteger Total)
    {
        Util.SetText(Txt_Heart, Public_Argument.GET.GetBigIntStr(Total));
        GameScene.Instance.SetText(Util.Find_N_Get<Text>(transform, "Title/Text"
            ), 100124);
        GameScene.Instance.SetText(Util.Find_N_Get<Text>(transform, "Info/Default/Txt_Info"
            ), 100120);
        GameScene.Instance.SetText(Util.Find_N_Get<Text>(transform, "Info/Default/Txt_Save"
            ), 100121);
        GameScene.Instance.SetText(Util.Find_N_Get<Text>(transform, "Info/Default/Txt_Get"
            ), 100018);
        GameScene.Instance.SetText(Util.Find_N_Get<Text>(transform, "Info/Default/Btn_Bonus_ok/Btn_Text"
            ), 100099);
        GameScene.Instance.SetText(Util.Find_N_Get<Text>(transform, "Info/Default/Btn_Bonus_Ads/Btn_Text"
            ), 100122);

        // The total is credited while the popup is filled, so each SetData call adds it again.
        CalcSystem.Instance.AddMoney(Total);
        GameScene.Instance.CheckNAttachDisconnect(Btn_Ad, 3);
    }

    public void Update()
    {
        if (Btn_Ad == null || Btn_Ad.interactable)
            return;

        // The integer part of Time.time * 0.3 changes once every 1 / 0.3 ≈ 3.33 s. For example, 10
        // s gives step 3 and 13.4 s gives step 4, which triggers one recheck.
        int checkStep = (int)(Time.time * 0.3f);

        if (lastCheckStep != checkStep)
        {
            lastCheckStep = checkStep;
            GameScene.Instance.CheckNAttachDisconnect(Btn_Ad, 3);
        }
    }

    public void ClickClose()
    {
        base.Close(false);
    }

    public void ClickAd()
    {
        if (Btn_Ad != null)
        {
            Btn_Ad.GetComponent<Animator>().Play("Click");
        }
        GameScene.Instance.ShowVideoAd(3);
    }

    int lastCheckStep;
}
