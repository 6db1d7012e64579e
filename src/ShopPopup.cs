/*
 * Confirmation popup for a heart shop item. SetDataShop fills the labels and the price from
 * Table.Data_ShopHeart and stores a callback, which ClickBtn runs after closing.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ShopPopup : WindowPanel
{

    public Text T_Title;
    public Text T_Name;
    public Text T_Info;
    public Text T_Payment;

    public Button B_Ok;

    [HideInInspector]
    public int g_IndexNum = 0;

    Action click_action;
    
    public void SetDataShop(int num, Action act)
    {
        GameScene.Instance.SetText(T_Title, 100050);
        // num is used both as the name's text id and as the index into Table.Data_ShopHeart.
        GameScene.Instance.SetText(T_Name, num);
        GameScene.Instance.SetText(T_Info, 100051);
        Util.SetText(T_Payment, Table.Data_ShopHeart[num].BuyCost.ToString());
        g_IndexNum = num;

        click_action = act;
    }

    public void ClickBtn()
    {
        SoundManager.PlayEffect("levelup");
        Close();
        if(click_action != null) click_action();
    }
}
