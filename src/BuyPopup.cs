/*
 * Confirmation popup for buying one upgrade level. SetData shows the entry's current and
 * next-level values and its price, and stores the entry index and price. BuySkill later reads
 * those two fields, so SetData must run first. Oasis and Seed are paid from SAVE_HEART and raised
 * by GameScene.Scope; every other listed entry is paid from SAVE_GEM and raised by one. After any
 * purchase attempt the panel menu is refreshed and the popup closes.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class BuyPopup : WindowPanel {
    public Text Txt_MainTitle = null;
    public Text Txt_Current = null;
    public Text Txt_After = null;
    public Text Txt_Gems = null;

    /// <summary>
    /// Entry index from the last SetData call; it selects the case in BuySkill.
    /// </summary>
    int g_BtnIndex = 0;
    /// <summary>
    /// Price from the last SetData call, checked against hearts or gems depending on the entry.
    /// </summary>
    int g_BuyCost = 0;

    #region Seed Popup
    public void SetData(int num)
    {
        gameObject.SetActive(true);
        ScottGarland.BigInteger value = new ScottGarland.BigInteger();
        int lv = GameScene.Instance.GetLevel(num);
        g_BtnIndex = num;

        GameScene.Instance.SetText(Txt_MainTitle, num);
        // The current value is InitValue plus HeartIncrease for each level above 1, and the next
        // value adds one more step; with InitValue 10, HeartIncrease 5 and level 3 the texts show
        // 20 and 25.
        value = Table.Data_Oasis_Tab[num].InitValue + Table.Data_Oasis_Tab[num].HeartIncrease * (lv - 1);
        GameScene.Instance.SetText(Txt_Current, Table.Data_Oasis_Tab[num].Info, value);
        value = Table.Data_Oasis_Tab[num].InitValue + Table.Data_Oasis_Tab[num].HeartIncrease * lv;
        GameScene.Instance.SetText(Txt_After, Table.Data_Oasis_Tab[num].Info, value);
        // Only CostG is stored, and BuySkill compares this same amount with whichever currency the
        // entry uses.
        g_BuyCost = Table.Data_Oasis_Tab[num].CostG;
        Util.SetText(Txt_Gems, EditText.AddString(Table.Data_Oasis_Tab[num].CostG.ToString()));
    }
    #endregion

    public void BuySkill()
    {
        switch (g_BtnIndex)
        {
            case (int)OasisTapIndex.Oasis:
                // With too few hearts nothing changes, but the menu refresh and close below still
                // run.
                if (CalcSystem.Instance.SAVE_HEART >= g_BuyCost)
                {
                    // The level rises by GameScene.Scope for the one stored cost.
                    GameScene.Instance.OASIS_LV += GameScene.Instance.Scope;
                    CalcSystem.Instance.SAVE_HEART -= g_BuyCost;
                }
                break;
            case (int)OasisTapIndex.Seed:
                if (CalcSystem.Instance.SAVE_HEART >= g_BuyCost)
                {
                    GameScene.Instance.m_LvSave.SeedLv += GameScene.Instance.Scope;
                    CalcSystem.Instance.SAVE_HEART -= g_BuyCost;
                }
                break;
            case (int)OasisTapIndex.Cloud:
                // Each gem-priced entry from here on adds exactly one level.
                if (CalcSystem.Instance.SAVE_GEM >= g_BuyCost)
                {
                    GameScene.Instance.m_LvSave.CloudLv += 1;
                    CalcSystem.Instance.SAVE_GEM -= g_BuyCost;
                }
                break;
            case (int)OasisTapIndex.Waterhole:
                if (CalcSystem.Instance.SAVE_GEM >= g_BuyCost)
                {
                    GameScene.Instance.m_LvSave.WaterholeLv += 1;
                    CalcSystem.Instance.SAVE_GEM -= g_BuyCost;
                }
                break;
            case (int)OasisTapIndex.Rain:
                if (CalcSystem.Instance.SAVE_GEM >= g_BuyCost)
                {
                    GameScene.Instance.m_LvSave.RainLv += 1;
                    CalcSystem.Instance.SAVE_GEM -= g_BuyCost;
                }
                break;
            case (int)OasisTapIndex.Wind:
                if (CalcSystem.Instance.SAVE_GEM >= g_BuyCost)
                {
                    GameScene.Instance.m_LvSave.WindLv += 1;
                    CalcSystem.Instance.SAVE_GEM -= g_BuyCost;
                }
                break;
            case (int)OasisTapIndex.Goddess:
                if (CalcSystem.Instance.SAVE_GEM >= g_BuyCost)
                {
                    GameScene.Instance.m_LvSave.GoddessLv += 1;
                    CalcSystem.Instance.SAVE_GEM -= g_BuyCost;
                }
                break;
            case (int)OasisTapIndex.Spring:
                if (CalcSystem.Instance.SAVE_GEM >= g_BuyCost)
                {
                    GameScene.Instance.m_LvSave.SpringLv += 1;
                    CalcSystem.Instance.SAVE_GEM -= g_BuyCost;
                }
                break;
            case (int)OasisTapIndex.Flower:
                if (CalcSystem.Instance.SAVE_GEM >= g_BuyCost)
                {
                    GameScene.Instance.m_LvSave.FlowerLv += 1;
                    CalcSystem.Instance.SAVE_GEM -= g_BuyCost;
                }
                break;
            case (int)OasisTapIndex.Mirage:
                if (CalcSystem.Instance.SAVE_GEM >= g_BuyCost)
                {
                    GameScene.Instance.m_LvSave.MirageLv += 1;
                    CalcSystem.Instance.SAVE_GEM -= g_BuyCost;
                }
                break;
        }

        // Runs for every case, including an unmatched index or a failed balance check, so the
        // popup always closes.
        UIControlManager.Instance.UpdatePanelMenu(-1);
        Close(false);
    }
}
