/*
 * Login popup with an ad button. On enable it fills its texts by child path and attaches the
 * EA_ADMOB.DOUBLE ad state to Btn_Ad. While that button stays non-interactable, Update re-runs the
 * check periodically, and ClickAd plays the click animation and requests the video ad.
 */
using UnityEngine;
using UnityEngine.UI;
using ScottGarland;
using DG.Tweening;

public class Login_Popup : WindowPanel
{
    public Button Btn_Ad = null;

    int lastCheckStep = 0;

	// Use this for initialization
	void OnEnable ()
    {
        SetData();
	}

    void SetData()
    {
        GameScene.Instance.SetText(Util.Find_N_Get<Text>(transform, "Title/Txt_Login_Title"), 100128);
        GameScene.Instance.SetText(Util.Find_N_Get<Text>(transform, "Info/Txt_Login_Info"), 100126);
        GameScene.Instance.SetText(Util.Find_N_Get<Text>(transform, "Info/Txt_Login_Gem"), 100052);
        GameScene.Instance.SetText(Util.Find_N_Get<Text>(transform, "Title/Btn_Login_ok/Btn_Text"), 100099);
        GameScene.Instance.SetText(Util.Find_N_Get<Text>(transform, "Title/Btn_Login_Ads/Btn_Text"), 100122);

        GameScene.Instance.CheckNAttachDisconnect(Btn_Ad, EA_ADMOB.DOUBLE);
    }

    public void Update()
    {
        if (Btn_Ad == null || Btn_Ad.interactable == true)
        {
            return;
        }

        // Time.time * 0.3 advances by one every 1/0.3 ≈ 3.33 seconds, so the check repeats about
        // that often; at 10 s the step is 3, and it next changes to 4 near 13.34 s.
        int tIndex = (int)(Time.time * 0.3f);
        if (lastCheckStep != tIndex)
        {
            lastCheckStep = tIndex;
            GameScene.Instance.CheckNAttachDisconnect(Btn_Ad, EA_ADMOB.DOUBLE);
        }
    }

    public void ClickAd()
    {
        if(Btn_Ad != null)
        {
            Btn_Ad.GetComponent<Animator>().Play("Click");
        }
        UIControlManager.Instance.TouchMenuSound();
        GameScene.Instance.ShowVideoAd(EA_ADMOB.DOUBLE);
    }

    public void ClosePopup()
    {
        Close(false);
    }
}
