/*
 * Fills an artifact detail window. It opens the panel, then reads the artifact's current level and
 * table row by num to set the name, description, icon, level text and level slider, and it shows
 * the effect amount passed in.
 */
using UnityEngine;
using UnityEngine.UI;

using ScottGarland;

public class ArtifactInfo : WindowPanel
{
    public Image Img_Icon;
    public Text Txt_CommName;
    public Text Txt_CommInfo;
    public Text Txt_CommDialog;
    public Slider Slider_Up;
    public Text Txt_LvInfo;
    public Text Txt_Lv;
    public Text Txt_Effect;

    public void SetArtifactDetailInfo(int num, float value, BigInteger Hearteffect)
    {
        base.Open();

        int lv = GameScene.Instance.GetArtifactLevel((ArtifactTabIndex2)num);
        int maxLv = Table.Data_Artifact[num].MaxLv;

        GameScene.Instance.SetText(Txt_CommName, 100070, new object[] { lv, new sConv(num) });
        GameScene.Instance.SetText(Txt_CommInfo, Table.Data_Artifact[num].Info, value);

        Img_Icon.sprite = (Sprite)Resources.Load(Table.Data_Artifact[num].IconName, typeof(Sprite));

        Util.SetText(Txt_Lv, lv.ToString() + " / " + maxLv.ToString());
        // The maximum is set before the value, so the Slider does not clamp the new level against
        // an older, smaller maximum.
        Slider_Up.maxValue = maxLv;
        Slider_Up.value = lv;

        GameScene.Instance.SetText(Txt_Effect, 100002, Hearteffect);
    }
}
