/*
 * Shows a purchase popup for one land. It picks the currency icon and balance from PriceType,
 * shows the price and the balance, and wires the buy button. The button is interactable only when
 * the balance is at least the price. A click records the land as owned, deducts the price, closes
 * this popup and opens the oasis selection popup with -1.
 */
using ScottGarland;
using UnityEngine;
using UnityEngine.UI;

public class BuyLand_Popup : WindowPanel
{
    public void SetData(Land data)
    {
        // The price as a BigInteger, used for the balance check and the charge.
        BigInteger price = new BigInteger(data.Price);

        Util.Find_N_SetText(TR, "Info/Button/Text", data.Price.ToString());

        Sprite sprite = null;
        BigInteger balance;

        // PriceType 1 shows pieces and checks the piece balance. Any other value shows gems and
        // checks the gem balance.
        if (data.PriceType.Equals(1))
        {
            sprite = UnityEngine.Resources.Load<Sprite>("ui/ico_piece");
            balance = CalcSystem.Instance.SAVE_PIECE;
        } else
        {
            sprite = UnityEngine.Resources.Load<Sprite>("ui/ico_gem");
            balance = CalcSystem.Instance.SAVE_GEM;
        }

        Util.Find_N_SetText(TR, "Info/Name", EditText.Text(data.Num));
        Util.Find_N_SetText(TR, "Info/Info_price", balance.ToString());

        Util.Find_N_SetSprite(TR, "Info/m_type", sprite);
        Util.Find_N_SetSprite(TR, "Info/Button/Image", sprite);

        Button buyBtn = Util.Find_N_Get<Button>(TR, "Info/Button");
        if (buyBtn != null)
        {
            // Old listeners are removed first, so repeated SetData calls do not stack several
            // purchases onto one click.
            buyBtn.onClick.RemoveAllListeners();
            buyBtn.interactable = balance.CompareTo(price) >= 0;
            buyBtn.onClick.AddListener(() =>
            {
                UIControlManager.Instance.TouchMenuSound();

                // The land is recorded before the charge and before the popup closes. The
                // selection popup then opens with the updated ownership list.
                GameScene.Instance.has_land.Add(data.Num);

                if (data.PriceType.Equals(1))
                {
                    CalcSystem.Instance.SAVE_PIECE -= price;
                }
                else if (data.PriceType.Equals(2))
                {
                    CalcSystem.Instance.SAVE_GEM -= price;
                }

                Close(false);

                OasisSelect_Popup select = UIControlManager.Instance.ShowChild<OasisSelect_Popup>("Popup_OasisSelect");
                if (select != null)
                    select.SetData(-1);
            });
        }
    }
}
