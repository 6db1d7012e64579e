/*
 * Shows the lands as a paged, horizontally scrolled row of cards, with owned ones first. Awake
 * clones one template card until there is one slot per land whose Service is above 0. It widens
 * the scroll content to fit and hooks the MagneticScroll's move_complete to ScrollEvent, which
 * keeps index in step with the visible page and toggles the arrows. SetData needs those slots: it
 * orders the lands and hands each to an OasisSelectSlot. The slot draws the land as owned, with a
 * level-gated reset button, or not owned, with price, lock text and a buy button.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Draws one land card; its button opens Popup_Reset for an owned land or Popup_BuyLand otherwise,
/// passing the stored land.
/// </summary>
public class OasisSelectSlot : MonoBehaviour
{
    private Land land;

    public void SetData(Land data, bool has)
    {
        land = data;

        // A null land hides the card and stops here, so nothing below has to handle null.
        gameObject.SetActive(data != null);
        if (data == null) return;

        var tr = transform;

        var icon_img = tr.Find_N_Get<Image>("Icon");
        if (icon_img != null)
        {
            icon_img.sprite = Resources.Load<Sprite>(land.IconName);
        }

        // The Disable overlay is shown only for lands not owned; its transform is kept to fill the
        // lock text, price and price icon.
        var disable = tr.Find_N_Active("Disable", !has);

        var btn = tr.Find_N_Get<Button>("Btn");
        // Listeners are cleared because SetData can run again on the same slot, which would
        // otherwise leave the previous land's handler attached.
        if (btn != null) btn.onClick.RemoveAllListeners();
        SceneNameSelecter.GET.SetSelectPrefix(land.PreFix);

        tr.Find_N_Active("Name", false);
        tr.Find_N_Active("NameBG", false);

        if (!has)
        {
            tr.Find_N_Active("Limit", false);
            tr.Find_N_SetText("Btn/Text", EditText.Text(100090));

            string lock_txt = string.Empty;
            if (land.Service == 1)
            {
                lock_txt = EditText.Text(100231);
            }
            else
            {
                lock_txt = EditText.Text(100223);
            }

            disable.Find_N_SetText("Lock_Txt", lock_txt);
            disable.Find_N_SetText("Price_Txt", land.Price.ToString());
            icon_img = disable.Find_N_Get<Image>("Price_Ico");
            if (icon_img != null)
            {
                // PriceType 1 shows the piece icon; any other value shows the gem icon.
                icon_img.sprite = land.PriceType == 1 ? Resources.Load<Sprite>("ui/ico_piece") : 
                    Resources.Load<Sprite>("ui/ico_gem");
            }

            if (btn != null)
            {
                // Only Service 1 lands can be bought; others, such as the upcoming ones placed by
                // the popup, are shown with a disabled button.
                btn.interactable = land.Service == 1;
                btn.onClick.AddListener(() =>
                {
                    UIControlManager.Instance.TouchMenuSound();

                    var popup = UIControlManager.Instance.ShowChild<BuyLand_Popup>("Popup_BuyLand");
                    if (popup != null)
                    {
                        popup.SetData(land);
                    }
                });
            }
        }
        else
        {
            tr.Find_N_SetText("Btn/Text", EditText.Text(100118));
            tr.Find_N_SetText("Limit", string.Format(EditText.Text(100034),
                Public_Argument.GET.OASIS_RESET_LV));

            if (btn != null)
            {
                // For example, with OASIS_RESET_LV 10 and OASIS_LV 7 the button is disabled and
                // the Limit text stays visible; from level 10 it is enabled and Limit is hidden.
                bool can_reset = GameScene.Instance.OASIS_LV >= Public_Argument.GET.OASIS_RESET_LV;
                btn.interactable = can_reset;
                tr.Find_N_Active("Limit", !can_reset);

                btn.onClick.AddListener(() =>
                {
                    UIControlManager.Instance.TouchMenuSound();

                    var popup = UIControlManager.Instance.ShowChild<ResetPopup>("Popup_Reset");
                    if (popup != null)
                    {
                        popup.SetData(land);
                    }
                });
            }
        }
    }
}

public class OasisSelect_Popup : WindowPanel
{
    [SerializeField]
    private List<OasisSelectSlot> list_slot = new List<OasisSelectSlot>();
    private Button pre_btn;
    private Button nxt_btn;

    private int index = 0;

    void Awake()
    {
        pre_btn = TR.Find_N_Get<Button>("Pre");
        nxt_btn = TR.Find_N_Get<Button>("Next");

        {
            var sc = TR.Find_N_Get<MagneticScroll>("Scroll");
            if (sc != null)
            {
                sc.move_complete = ScrollEvent;
            }
        }

        {
            var contents = TR.Find("Scroll/Viewport/Content");
            var original = TR.Find("Scroll/Viewport/Content/OasisItem");
            if (original != null)
            {
                var cmp = original.GetComponent<OasisSelectSlot>();
                if (cmp == null) cmp = original.gameObject.AddComponent<OasisSelectSlot>();

                list_slot.Add(cmp);

                // The loop starts at 1 because the template is already the first slot: with 5
                // lands in service it adds 4 clones. With none in service the template alone
                // remains.
                int count = Table.Data_Land.Values.Count(a => a.Service > 0);

                for (int i = 1; i < count; ++i)
                {
                    var clone = Instantiate(original.gameObject).transform;
                    Util.AttachNInit(contents, clone);

                    cmp = clone.GetComponent<OasisSelectSlot>();
                    if (cmp == null) cmp = clone.gameObject.AddComponent<OasisSelectSlot>();

                    list_slot.Add(cmp);
                }
            }

            float size = 1200;
            var layout = contents.GetComponent<GridLayoutGroup>();
            if (layout != null)
            {
                size = layout.cellSize.x;
            }
            var content_rt = contents as RectTransform;
            var sdelta = content_rt.sizeDelta;
            // Content width is one cell per slot after the first, e.g. 5 slots of 1200 give 4800.
            sdelta.x = size * (list_slot.Count - 1);
            content_rt.sizeDelta = sdelta;

            ScrollEvent(0, 0);
        }
    }

    public void SetData(int start = -1)
    {
        var has_data = new List<Land>();

        var buyable = new List<Land>(Table.Data_Land.Values.Where(a => a.Service == 1));
        var upcoming = new List<Land>(Table.Data_Land.Values.Where(a => a.Service == 2));

        for (int i = 0; i < GameScene.Instance.has_land.Count; ++i)
        {
            if (Table.Data_Land.ContainsKey(GameScene.Instance.has_land[i]))
            {
                var land = Table.Data_Land[GameScene.Instance.has_land[i]];
                has_data.Add(land);
                // Owned ids missing from the table are skipped, and owned lands leave buyable so
                // they are not shown twice.
                buyable.Remove(land);
            }
        }

        // Walks backwards so RemoveAt does not shift unvisited items; buyable lands with Price 0
        // count as owned.
        for (int i = buyable.Count - 1; i >= 0; --i)
        {
            if (buyable[i].Price == 0)
            {
                has_data.Add(buyable[i]);
                buyable.RemoveAt(i);
            }
        }

        has_data.Sort((a, b) => a.Priority.CompareTo(b.Priority));
        buyable.Sort((a, b) => a.Priority.CompareTo(b.Priority));
        upcoming.Sort((a, b) => a.Priority.CompareTo(b.Priority));

        var not_owned = new List<Land>();
        not_owned.AddRange(buyable);
        not_owned.AddRange(upcoming);

        // Owned lands fill the first slots, then buyable, then upcoming, each sorted by Priority.
        // not_owned[idx] assumes slots never outnumber owned plus remaining lands, which holds while
        // the slot count matches the Service above 0 count.
        for (int i = 0; i < list_slot.Count; ++i)
        {
            if (i < has_data.Count)
            {
                list_slot[i].SetData(has_data[i], true);
            }
            else
            {
                int idx = i - has_data.Count;
                list_slot[i].SetData(not_owned[idx], false);
            }
        }

        if (start != -1)
        {
            // Out of range starts fall back to the first page.
            if (start >= list_slot.Count || start <= 0) start = 0;
            // ToMove takes a relative step, so the move is start minus the current page; from page
            // 1 to start 3 it moves by 2, immediately.
            ToMove(start - index, 0, true);
            index = start;
        }
    }

    public void MovePre()
    {
        if (index <= 0) return;

        ToMove(-1, 0, false);
    }

    public void MoveNxt()
    {
        if (index >= list_slot.Count - 1) return;

        ToMove(1, 0, false);
    }

    private void ToMove(int x, int y, bool immediate = false)
    {
        var sc = TR.Find_N_Get<MagneticScroll>("Scroll");
        if (sc != null)
        {
            sc.ToMove(x, y, immediate);
        }
    }

    public void ScrollEvent(int x, int y)
    {
        // x is the page index reported by the scroll; the previous arrow is hidden on page 0 and
        // the next arrow on the last page.
        index = x;

        if (pre_btn != null)
        {
            pre_btn.gameObject.SetActive(x != 0);
        }

        if (nxt_btn != null)
        {
            nxt_btn.gameObject.SetActive(x < list_slot.Count - 1);
        }
    }
}
