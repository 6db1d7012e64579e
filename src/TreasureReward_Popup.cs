/*
 * Shows and grants a treasure reward. Each time it is enabled, it fills its labels from fixed
 * child paths. RewardProcess picks gems or hearts at random, credits them, updates the icon and
 * text, and then resets the treasure timer.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class TreasureReward_Popup : WindowPanel
{
    public Image Img_Icon;
    public Text Txt_Reward;

    void OnEnable()
    {
        SetData();
    }

    void SetData()
    {
        GameScene.Instance.SetText(Util.Find_N_Get<UnityEngine.UI.Text>(transform, "Title/Txt_Title"),
            100135);
        GameScene.Instance.SetText(Util.Find_N_Get<UnityEngine.UI.Text>(transform, "Info/Txt_Info"),
            100134);
        GameScene.Instance.SetText(Util.Find_N_Get<UnityEngine.UI.Text>(transform, "Info/Btn_ok/Btn_Text"),
            100099);
    }

    public void RewardProcess()
    {
        // With int arguments the upper bound 101 is excluded, giving 101 outcomes from 0 to 100;
        // the 35 values 0 to 34 pay gems.
        int selected = UnityEngine.Random.Range(0, 101);
        if (selected < 35)
        {
            int value = Public_Argument.GET.CalcEventTreasureValue(Public_Argument.GET.TREASURE_GEM);
            CalcSystem.Instance.AddGem(value);
            Img_Icon.sprite = (Sprite)Resources.Load("ui/store_gem01", typeof(Sprite));
            GameScene.Instance.SetText(Txt_Reward, 300005, value);
        }
        else
        {
            var auto = GameScene.Instance.GetQuestAutoTotalHeart((int)HeartShopTabIndex.FreeHeart);
				// Hearts = TapHeart × tap rate + auto total × auto rate. For example, TapHeart 10,
				// tap rate 5, auto 100 and auto rate 2 give 50 + 200 = 250.
				auto = Heart.TapHeart * Public_Argument.GET.CalcEventTreasureValue( Public_Argument.GET.TREASURE_TAP_RATE ) + auto * Public_Argument.GET.CalcEventTreasureValue( Public_Argument.GET.TREASURE_AUTO_RATE );
				CalcSystem.Instance.CheckCalcType(CalcIndex.GetHeart, auto, false);
            Img_Icon.sprite = (Sprite)Resources.Load("ui/store_heart01", typeof(Sprite));
            Util.SetText(Txt_Reward, "+ " + Public_Argument.GET.GetBigIntStr(auto, false));
        }
        // Runs after either branch, so the timer resets whichever reward was granted.
        GameScene.Instance.SetTreasureDisapearTime(0);
    }

    public void ClosePopup()
    {
        Close();
    }
}
