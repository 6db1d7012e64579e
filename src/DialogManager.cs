/*
 * Shows localized dialog text by number and hides the text component when the number is 0.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class DialogManager : MonoBehaviour {

    public Text Txt_Dialog;

    public void SetDialogText(int txtnum)
    {
        if (Txt_Dialog == null)
            return;

        Txt_Dialog.enabled = txtnum != 0;
        if(Txt_Dialog.enabled)
        GameScene.Instance.SetText(Txt_Dialog, txtnum);
    }
}
