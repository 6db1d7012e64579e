/*
 * Fills one heart-shop row from Table.Data_ShopHeart and sets its button from ad cooldowns or the
 * player's gems. A click on an ad row only shows the ad; any other row opens Popup_Shop with
 * BuyItem as its action, which spends the gems, applies the row's effect and refreshes every panel
 * through UIControlManager.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using ScottGarland;

/// <summary>
/// One row of the Heart tab (keys 500..506, HeartShopTabIndex). Free hearts and the music helper
/// are rewarded ads (types 1 and 6) with a cooldown; the other rows cost gems (ShopHeart.BuyCost)
/// and are confirmed in Popup_Shop.
/// </summary>
public class HeartPanel : PanelCommon
{
	public Text Nametxt;
	public Image Icon;
	public Text Infotxt;
	public Text BtnTxt;

	/// <summary>
	/// Row of the last SetData whose key was found. It stays null until then, and
	/// CheckBtnInteractable leaves the button alone while it is null.
	/// </summary>
	private ShopHeart data;

	public override void SetData(int idx)
	{
		g_ListIndex = idx;
		if (!Table.Data_ShopHeart.ContainsKey(idx))
			return;
		data = Table.Data_ShopHeart[idx];

		GameScene.Instance.SetText(Nametxt, idx);
		if (Icon != null)
			Icon.sprite = (Sprite)Resources.Load(data.IconName, typeof(Sprite));

		switch ((HeartShopTabIndex)idx)
		{
		case HeartShopTabIndex.FreeHeart:
			GameScene.Instance.SetText(Infotxt, 100063, Public_Argument.GET.GetBigIntStr(GameScene.Instance.CalcAdHeart(), false));
			SetCoolTimeText(GameScene.Instance.AD_HEART_END - CWebManager.Instance.CLIENT_T);
			break;
		case HeartShopTabIndex.MusicHelper:
			GameScene.Instance.SetText(Infotxt, data.Info);
			// While the helper is active, the label counts down GetHelpTimeLimit; otherwise
			// TimeSpan.Zero makes SetCoolTimeText show text 100129.
			SetCoolTimeText(GameScene.Instance.bMusicHelper ? GameScene.Instance.GetHelpTimeLimit() : TimeSpan.Zero);
			break;
		case HeartShopTabIndex.Ssandwatch:
		case HeartShopTabIndex.Bsandwatch:
			// The Ssandwatch and Bsandwatch rows show GetQuestAutoTotalHeart for their own key,
			// the same call BuyItem uses for the hearts it adds.
			GameScene.Instance.SetText(Infotxt, 100063, Public_Argument.GET.GetBigIntStr(GameScene.Instance.GetQuestAutoTotalHeart(idx), false));
			Util.SetText(BtnTxt, data.BuyCost.ToString());
			break;
		default:
			GameScene.Instance.SetText(Infotxt, data.Info);
			Util.SetText(BtnTxt, data.BuyCost.ToString());
			break;
		}

		if (Btn != null)
		{
			Btn.onClick.RemoveAllListeners();
			Btn.onClick.AddListener(ClickeventHeart);
		}

		CheckBtnInteractable();
	}

	public override void UpdatePanelData()
	{
		SetData(g_ListIndex);
	}

	// The ad rows show their cooldown, or the ad label once it is over.
	public void SetCoolTimeText(TimeSpan remain)
	{
		if (remain.Ticks > 0)
			Util.SetText(BtnTxt, Util.GetTimeString(remain, "mmss"));
		else
			GameScene.Instance.SetText(BtnTxt, 100129);
	}

	public override void CheckBtnInteractable()
	{
		if (Btn != null && data != null)
		{
			GameScene game = GameScene.Instance;
			switch ((HeartShopTabIndex)g_ListIndex)
			{
			case HeartShopTabIndex.FreeHeart:
				game.CheckNAttachDisconnect(Btn, 1);
				// Free hearts need all three: what CheckNAttachDisconnect left, no cooldown left,
				// and a heart amount above zero for this row.
				Btn.interactable = Btn.interactable && game.AD_HEART_REMAIN_SEC <= 0 && game.GetQuestAutoTotalHeart(g_ListIndex) > 0;
				break;
			case HeartShopTabIndex.MusicHelper:
				game.CheckNAttachDisconnect(Btn, 6);
				Btn.interactable = Btn.interactable && !game.bMusicHelper;
				break;
			default:
				// Every gem-priced row is enabled only when SAVE_GEM covers BuyCost; with 40 gems
				// and a cost of 50, it is disabled.
				Btn.interactable = CalcSystem.Instance.SAVE_GEM >= data.BuyCost;
				break;
			}
		}
		UpdateNewPoint(MenuIndex.Heart);
	}

	public void ClickeventHeart()
	{
		PlayBtnAni("Click");
		SoundManager.PlayEffect("button");
		UpdatePoint.SetPointNone(MenuIndex.Heart, g_ListIndex);

		switch ((HeartShopTabIndex)g_ListIndex)
		{
		case HeartShopTabIndex.FreeHeart:
			GameScene.Instance.CalcAdHeart();
			GameScene.Instance.ShowVideoAd(1);
			return;
		case HeartShopTabIndex.MusicHelper:
			GameScene.Instance.ShowVideoAd(6);
			return;
		}

		// Nothing is spent here. The popup only receives BuyItem as the action to run, so gems are
		// taken only if it invokes that action.
		ShopPopup popup = UIControlManager.Instance.ShowChild<ShopPopup>("Popup_Shop");
		if (popup != null)
			popup.SetDataShop(g_ListIndex, BuyItem);
	}

	void BuyItem()
	{
		// Checked again when the action runs, as SAVE_GEM may have changed while the popup was
		// open. If it is short, nothing is bought and no gems are taken.
		if (CalcSystem.Instance.SAVE_GEM < data.BuyCost)
			return;
		CalcSystem.Instance.SAVE_GEM -= data.BuyCost;

		switch ((HeartShopTabIndex)g_ListIndex)
		{
		case HeartShopTabIndex.CoolTime:
			for (int i = 0; i < 4; i++)
			{
				SkillButtonControler skill = SkillButtonManager.GetSkillButton(i);
				if (skill != null && !skill.IS_ON)
					skill.StopSkill();
			}
			break;
		case HeartShopTabIndex.HeartBoost:
			UIControlManager.Instance.SetShopHeartBooster();
			UIControlManager.Instance.SetEventFlight(true);
			break;
		case HeartShopTabIndex.Ssandwatch:
		case HeartShopTabIndex.Bsandwatch:
			// The hearts are computed again at this point rather than taken from the info text,
			// then added through AddMoney and shown in a notice.
			BigInteger heart = GameScene.Instance.GetQuestAutoTotalHeart(g_ListIndex);
			CalcSystem.Instance.AddMoney(heart);
			Notice_Popup notice = UIControlManager.Instance.ShowPopupNotice();
			if (notice != null)
				notice.SetDataHeart(heart);
			break;
		case HeartShopTabIndex.RewardReset:
			GameScene.Instance.RESET_REMAIN_SEC = 0;
			UIControlManager.Instance.SetRebirthData();
			break;
		}
		UIControlManager.Instance.UpdatePanelMenu();
		UIControlManager.Instance.CheckBtnInteractable();
	}
}
