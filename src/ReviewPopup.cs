/*
 * Runs a two-step review prompt inside one window. Open fills the first step, where Yes switches
 * the same widgets to the rating step and No to the mail step. In either second step, Yes performs
 * its action (store page or mail) and closes, while No just closes.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReviewPopup : WindowPanel
{
    public Button Btn_Yes;
    public Button Btn_No;
    
    public Image Img_Emo;

    public Text Txt_Up;
    public Text Txt_Down;
    public Text Txt_Yes;
    public Text Txt_No;

    public void SetDataReviewPopup()
    {
        GameScene.Instance.SetText(Txt_Up, 100038);
        GameScene.Instance.SetText(Txt_Down, 100039);
        Img_Emo.sprite = (Sprite)Resources.Load("ui/store_heart01", typeof(Sprite));
        GameScene.Instance.SetText(Txt_Yes, 100040);
        GameScene.Instance.SetText(Txt_No, 100041);

        // Listeners are cleared before each rewire so no handler from an earlier step can still
        // fire; the later steps do the same.
        Btn_Yes.onClick.RemoveAllListeners();
        Btn_Yes.onClick.AddListener(() =>
        {
            SetDataRating(); 
        });

        Btn_No.onClick.RemoveAllListeners();
        Btn_No.onClick.AddListener(() =>
        {
            SetDataMail(); 
        });
    }

    public void SetDataRating()
    {
        GameScene.Instance.SetText(Txt_Up, 100042);
        GameScene.Instance.SetText(Txt_Down, 100043);
        Img_Emo.sprite = (Sprite)Resources.Load("ui/btn_facejoy", typeof(Sprite));
        GameScene.Instance.SetText(Txt_Yes, 100044);
        GameScene.Instance.SetText(Txt_No, 100045);

        Btn_Yes.onClick.RemoveAllListeners();
        Btn_Yes.onClick.AddListener(() =>
        {
            ClickRating();
        });

        Btn_No.onClick.RemoveAllListeners();
        Btn_No.onClick.AddListener(() =>
        {
            ClickClosePopup();
        });
        PlayTouchSound();
    }

    public void SetDataMail()
    {
        GameScene.Instance.SetText(Txt_Up, 100046);
        GameScene.Instance.SetText(Txt_Down, 100047);
        Img_Emo.sprite = (Sprite)Resources.Load("ui/btn_facesad", typeof(Sprite));
        // The Yes/No labels reuse the same ids as the rating step; only the top texts and the icon
        // differ.
        GameScene.Instance.SetText(Txt_Yes, 100044);
        GameScene.Instance.SetText(Txt_No, 100045);

        Btn_Yes.onClick.RemoveAllListeners();
        Btn_Yes.onClick.AddListener(() =>
        {
            ClickMail();
        });

        Btn_No.onClick.RemoveAllListeners();
        Btn_No.onClick.AddListener(() =>
        {
            ClickClosePopup();
        });
        PlayTouchSound();
    }

    public void ClickRating()
    {
        Application.OpenURL("market://details?id=com.examplegames.myoasis");
        PlayTouchSound();
        ClickClosePopup();
    }

    public void ClickMail()
    {
        Public_Argument.GET.SendMail();
        PlayTouchSound();
        ClickClosePopup();
    }

    public void ClickClosePopup()
    {
        Close();
    }

    public override void Open()
    {
        // The contents return to the first step before base.Open, so reopening after a second step
        // starts over.
        SetDataReviewPopup();
        base.Open();
    }

    public override void Close(bool absolute = false)
    {
        base.Close(absolute);
    }
}
