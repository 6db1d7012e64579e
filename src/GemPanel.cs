/*
 * Fills one gem-shop row from Table.Data_ShopGem. SetData sets the texts, icon and button label,
 * rewires the click and ends in CheckBtnInteractable, which sets the button from GameScene's ad
 * and purchase flags; UpdatePanelData repeats SetData for the stored index.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the Shop tab (keys 600..610, GemShopTabIndex). Free gems are a rewarded ad (type 2)
/// with a cooldown; the other rows are store purchases, and a package already bought stays off.
/// </summary>
public class GemPanel : PanelCommon
{
	public Text Nametxt;
	public Image Icon;
	public Text Infotxt;
	public Text BtnTxt;

	public override void SetData(int idx)
	{
		g_ListIndex = idx;
		if (!Table.Data_ShopGem.ContainsKey(idx))
			return;
		ShopGem data = Table.Data_ShopGem[idx];

		GameScene.Instance.SetText(Nametxt, idx);
		GameScene.Instance.SetText(Infotxt, data.Info);
		if (Icon != null)
			Icon.sprite = (Sprite)Resources.Load(data.IconName, typeof(Sprite));

		// The label counts down AD_GEM_END minus CLIENT_T. For example, an end of 10:05:00 against
		// a client time of 10:03:30 leaves 1 minute 30 seconds to show, and once the gap reaches
		// zero or less, text 100129 appears instead.
		if (idx == (int)GemShopTabIndex.FreeGem)
			SetGemAdText(GameScene.Instance.AD_GEM_END - CWebManager.Instance.CLIENT_T);
		else
			Util.SetText(BtnTxt, "CNY " + data.BuyCost);

		if (Btn != null)
		{
			// SetData runs again on every refresh, so old listeners are cleared first. Otherwise
			// each refresh would add one more ClickeventGem, and a single click would start
			// several purchases.
			Btn.onClick.RemoveAllListeners();
			Btn.onClick.AddListener(ClickeventGem);
		}

		CheckBtnInteractable();
	}

	public override void UpdatePanelData()
	{
		SetData(g_ListIndex);
	}

	public void SetGemAdText(TimeSpan remain)
	{
		if (remain.Ticks > 0)
			Util.SetText(BtnTxt, Util.GetTimeString(remain, "mmss"));
		else
			GameScene.Instance.SetText(BtnTxt, 100129);
	}

	public override void CheckBtnInteractable()
	{
		if (Btn != null)
		{
			GameScene game = GameScene.Instance;
			switch ((GemShopTabIndex)g_ListIndex)
			{
			case GemShopTabIndex.FreeGem:
				game.CheckNAttachDisconnect(Btn, 2);
				// ANDed with what CheckNAttachDisconnect left, so the button is enabled only if
				// that call allowed it and AD_GEM_REMAIN_SEC is zero or less.
				Btn.interactable = Btn.interactable && game.AD_GEM_REMAIN_SEC <= 0;
				break;
			case GemShopTabIndex.GemPkg: Btn.interactable = !game.isBuyGemPkg; break;
			case GemShopTabIndex.PiecePkg: Btn.interactable = !game.isBuyPiecePkg; break;
			case GemShopTabIndex.HeartPkg: Btn.interactable = !game.isBuyHeartPkg; break;
			case GemShopTabIndex.BuyAdsOff: Btn.interactable = !game.isBuyAdsOff; break;
			default: Btn.interactable = true; break;
			}
		}
		UpdateNewPoint(MenuIndex.Shop);
	}

	public void ClickeventGem()
	{
		PlayBtnAni("Click");
		SoundManager.PlayEffect("button");

		if (g_ListIndex == (int)GemShopTabIndex.FreeGem)
		{
			UpdatePoint.SetPointNone(MenuIndex.Shop, g_ListIndex);
			GameScene.Instance.ShowVideoAd(2);
		}
		else
			GameScene.Instance.BuyPaymentItem((GemShopTabIndex)g_ListIndex);
	}
}
