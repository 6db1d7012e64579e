/*
 * Popup that shows a captured screen with a title, texts and share buttons. The OK label is
 * localized in Start, and closing goes through WindowPanel.Close.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class Capture_Popup : WindowPanel
{
    public Text Txt_Title = null;
    public Text Txt_Name = null;
    public Text Txt_Info = null;
    public Text Txt_Btn = null;
    public Button Btn_OK = null;
    public RawImage Img_Capture = null;

    // Use this for initialization
    void Start()
    {
        GameScene.Instance.SetText(Txt_Btn, 100157);
    }

    public void ClosePopup()
    {
        Close(false);
    }

    public void ShareInstagram()
    {
        if (CameraManager.Instance != null && CameraManager.Instance.texCapture != null)
        {
        }
    }

    public void ShareTwitter()
    {
        if (CameraManager.Instance != null && CameraManager.Instance.texCapture != null)
        {
        }
    }

    public void ShareEtc()
    {
        if (CameraManager.Instance != null && CameraManager.Instance.texCapture != null)
        {
        }
    }

    public void SaveCapture()
    {
        // Finishing the capture is left to GameScene, and this method does not close the popup.
        GameScene.Instance.CaptureScreenEnd();
    }
}
