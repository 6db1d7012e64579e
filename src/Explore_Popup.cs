/*
 * Result popup for an explore. SetData caps the percentage at 100, then shows it with the money
 * and piece amounts, lights one star per full 20 percent, and shows the level-up object only at
 * 100. It then clears ExpProgress, rebuilds the explore tab list if the menu is open on Explore,
 * and refreshes the panel menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class Explore_Popup : WindowPanel
{
    public GameObject obj_Levelup = null;

    public Text T_Goal = null;
    public Text T_Money = null;
    public Text T_Gem = null;

    public GameObject[] obj_Star;

    public Button B_btn;
    bool bIsLevup = false;

    public void SetData(ScottGarland.BigInteger money, ScottGarland.BigInteger piece, int index, int Per)
    {
        if(Per > 100)
        {
            Per = 100;
        }

        GameScene.Instance.SetText(T_Goal, 100014, Per);
        Util.SetText(T_Money, Public_Argument.GET.GetBigIntStr(money));
        Util.SetText(T_Gem, piece.ToString());
        for (int i = 0; i < 5; i++)
        {
            obj_Star[i].SetActive((Per / 20 > i));
        }

        if (obj_Levelup != null)
        {
            obj_Levelup.SetActive(Per == 100);
        }

        ExpProgress.Clear(false);

        if(UIControlManager.Instance.IS_MENU && PanelMenu.CUR_TAB == MenuIndex.Explore)
        {
            UIControlManager.Instance.SetExploreTabList();
        }

        UIControlManager.Instance.UpdatePanelMenu();
    }
}
