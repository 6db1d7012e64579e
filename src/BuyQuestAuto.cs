/*
 * Buy row for quest automation. SetBuyQuestAutoData picks the first quest slot without auto, shows
 * its heart and gem prices and icon, and then updates both buy buttons. Buying with hearts deducts
 * at once; buying with gems goes through a BuyAutoPopup that is given BuyGem. Both paths switch
 * auto on for the slot and refill the row for the next slot. g_isDone latches once the scan
 * reaches an automated Quest10, and it keeps both buttons disabled until ResetData.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class BuyQuestAuto : MonoBehaviour
{
    public Text Txt_Name = null;
    public Text Txt_Heart = null;
    public Text Txt_Gem = null;
    public Text Text_Buy1 = null;
    public Text Text_Buy2 = null;
    public Image Img_Heart = null;
    public Image Img_Gem = null;
    public Image Icon = null;
    public Button Btn_Heart = null;
    public Button Btn_Gem = null;

    ScottGarland.BigInteger g_Heart;
    int g_Gem = 0;
    int g_index = 0;
    [HideInInspector]
    public bool g_isDone = false;

    public void DisableQuestAuto()
    {
        gameObject.SetActive(false);
    }

    public void SetBuyQuestAutoData()
    {
        // Only the Quest tab fills the row. The button checks at the end still run, but they
        // change nothing on an inactive row unless g_isDone is set.
        if (PanelMenu.CUR_TAB == MenuIndex.Quest)
        {
            gameObject.SetActive(true);

            // Stops at the first slot without auto. If the scan reaches Quest10 and that slot also
            // has auto, the row is marked done and keeps Quest10 as its index, so the table
            // lookups below still get a row.
            for (int i = (int)QuestTabIndex.Quest1; i < (int)QuestTabIndex.Max; i++)
            {
                if (GameScene.Instance.GetAuto(i) == false)
                {
                    g_index = i;
                    break;
                }
                else
                {
                    if (i == (int)QuestTabIndex.Quest10)
                    {
                        g_isDone = true;
                        g_index = i;
                    }
                }
            }

            g_Heart = new ScottGarland.BigInteger(Table.Data_Quest_Tab[g_index].Auto_Heart);
            g_Gem = Table.Data_Quest_Tab[g_index].Auto_Gem;

            GameScene.Instance.SetText(Txt_Name, g_index); //자동 이름 넣기
            GameScene.Instance.SetText(Util.Find_N_Get<Text>(transform, "Name_Txt"), 100088);

            Util.SetText(Txt_Heart, Public_Argument.GET.GetBigIntStr(g_Heart));
            Util.SetText(Txt_Gem, g_Gem.ToString());
            Icon.sprite = (Sprite)Resources.Load(Table.Data_Quest_Tab[g_index].IconName, typeof(Sprite));

            Vector2 heart_v2 = Img_Heart.rectTransform.anchoredPosition;
            // Shifts each currency icon left by a fixed width per character of its price text: 6
            // for hearts, 10 for gems. A five-character gem price puts the icon at x = -50.
            heart_v2.x = -Txt_Heart.text.Length * 6;
            Img_Heart.rectTransform.anchoredPosition = heart_v2;

            Vector2 gem_V2 = Img_Gem.rectTransform.anchoredPosition;
            gem_V2.x = -Txt_Gem.text.Length * 10;
            Img_Gem.rectTransform.anchoredPosition = gem_V2;

            GameScene.Instance.SetText(Text_Buy1, 100000);
            GameScene.Instance.SetText(Text_Buy2, 100000);
        }

        // 자동 구매하기
        CheckBtnInteractableHeart();
        CheckBtnInteractableGem();
    }

    public void ClickBuyGem()
    {
        SoundManager.PlayEffect("button");

        WindowPanel.CloseAll();

        // BuyGem is handed to the popup instead of being called here.
        BuyAutoPopup popup = UIControlManager.Instance.ShowChild<BuyAutoPopup>("Popup_BuyAuto", true);
        popup.SetData(g_index, BuyGem);
    }

    public void BuyHeart()
    {
        SoundManager.PlayEffect("levelup");
        // No balance check happens here. The heart button is enabled only when
        // CheckBtnInteractableHeart found SAVE_HEART at least g_Heart.
        CalcSystem.Instance.SAVE_HEART -= g_Heart;
        SetQusetAuto(g_index);
        SetBuyQuestAutoData();
    }

    public void BuyGem()
    {
        SoundManager.PlayEffect("levelup");
        CalcSystem.Instance.SAVE_GEM -= g_Gem;

        SetQusetAuto(g_index);
        SetBuyQuestAutoData();
        UIControlManager.Instance.ShowChild("Popup_BuyAuto", false);
    }

    public void CheckBtnInteractableHeart()
    {
        if (g_isDone)
        {
            Btn_Heart.interactable = false;
            return;
        }

        if (gameObject.activeSelf)
        {
            // Enabled only when the balance covers the price and the quest has reached level 1.
            if (g_Heart <= CalcSystem.Instance.SAVE_HEART && GameScene.Instance.GetLevel(g_index) >= 1)
            {
                Btn_Heart.interactable = true;
            }
            else
            {
                Btn_Heart.interactable = false;
            }
        }
    }

    public void CheckBtnInteractableGem()
    {
        if (g_isDone)
        {
            Btn_Gem.interactable = false;
            return;
        }

        if (gameObject.activeSelf)
        {
            if (g_Gem <= CalcSystem.Instance.SAVE_GEM && GameScene.Instance.GetLevel(g_index) >= 1)
            {
                Btn_Gem.interactable = true;
            }
            else
            {
                Btn_Gem.interactable = false;
            }
        }
    }

    public void SetQusetAuto(int num)
    {
        GameScene.Instance.SetQuestAuto(num);

        UpdatePoint.SetPointNone(MenuIndex.Quest, num);
        // The parent PanelMenu, if there is one, is refreshed so it reflects the new auto state.
        PanelMenu paPanelMenu = Util.GetParent<PanelMenu>(transform);
        if (paPanelMenu != null)
        {
            paPanelMenu.UpdateData();
        }
    }

    public void ResetData()
    {
        g_isDone = false;
    }
}
