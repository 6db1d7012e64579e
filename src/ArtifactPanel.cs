/*
 * Shows one artifact row and handles buying its next level. SetArtifactData reads the stored
 * level, derives the effect value and pushes it into the shared artifact data. SetArtifactCost
 * then fills in the price, and CheckBtnInteractable enables the button against the current piece
 * balance; that order matters because the check reads g_BuyCost. A purchase spends pieces, raises
 * the level, refreshes the game systems that depend on it and reruns SetArtifactData, so the row
 * then shows the price of the following level. Locked artifacts show unlock progress in place of
 * the price.
 */
using UnityEngine;
using UnityEngine.UI;
using ScottGarland;

public class ArtifactPanel : PanelCommon
{
	public Text Nametxt;
	public Image Icon;
	public Image MoneyIcon;
	public GameObject Panel;
	public Text Infotxt;
	public Text BtnTxt;
	public Text BtnTxt2;
	public Text RequiredTxt;
	public Text UnlockTxt;

	public Button DetailBtn;

	/// <summary>
	/// Effect value for the current level, kept so the detail popup shows the same number the panel
	/// displayed.
	/// </summary>
	public float g_value=0;

	/// <summary>
	/// Price of the next level in pieces; the purchase handler and the button check both compare
	/// the balance against it, so SetArtifactCost must set it first.
	/// </summary>
	private BigInteger g_BuyCost = new BigInteger();


	//現在のデータを更新
	public override void UpdatePanelData ()
	{
		SetArtifactData (g_ListIndex);
	}

	public void SetArtifactData (int num)
	{
		int lv = GameScene.Instance.GetArtifactLevel ((ArtifactTabIndex2)num);
		g_ListIndex = num;

		// Example: InitValue 5 and Increase 2 at level 3 give 5 + 2 × 2 = 9, while any level below
		// 1 (locked reports -1) takes the base 5 and displays as level 0.
		if (lv < 1) {
			// 未解除時のレベルは１なのでデータ値計算に使うとき註意。
			// 基礎値だけ取る。
			g_value = Table.Data_Artifact [num].InitValue;
			// -1を返さないで０を再設定
			lv = 0;
		} else {
			// レベル２になってから増値する。
			g_value = Table.Data_Artifact [num].InitValue + Table.Data_Artifact [num].Increase * (lv - 1);
		}

		GameScene.Instance.SetText (Nametxt, 100070, lv, new sConv (num));
		GameScene.Instance.SetText (Infotxt, Table.Data_Artifact [num].Info, g_value);
		Icon.sprite = (Sprite)Resources.Load (Table.Data_Artifact [num].IconName, typeof(Sprite));

		//通貨アイコンの設定
		MoneyIcon.sprite = (Sprite)Resources.Load ("ui/ico_piece", typeof(Sprite));

		SetArtifactCost (num);

		// Writes the value into the shared artifact data so other effect calculations pick it up.
		SetArtifactEffect (g_ListIndex, g_value);


		//Btnの設定
		if (Btn != null) {
			// Clearing old listeners keeps repeated refreshes from stacking handlers, which would
			// buy several levels per click.
			Btn.onClick.RemoveAllListeners ();
			Btn.onClick.AddListener (() => {
				ClickeventArtifact ();
			});
		}

		// Must follow SetArtifactCost because it compares the piece balance with g_BuyCost.
		CheckBtnInteractable();

	}

	public void SetArtifactCost (int num)
	{
		int lv = GameScene.Instance.GetArtifactLevel ((ArtifactTabIndex2)num);
		int cost = Table.Data_Artifact [num].Cost;
		int inc = Table.Data_Artifact [num].CostIncrease;
		// ボタン系のアクティブ有無の処理をまとめた。
		OnButtonInfo ();
		// Level -1 means locked: the price UI is hidden, the unlock requirement is shown, and
		// g_BuyCost is not recomputed.
		if (lv == -1) {
			OffButtonInfo ();
			SetUnlockInfo (num);
            lv = 0;
		}
		else if (lv == 0) {
			// At level 0 the first purchase uses the table's separate buy price.
			g_BuyCost = new BigInteger (Table.Data_Artifact [num].BuyCost);
		}
		else {
			// Each level past 1 raises the cost by inc percent, truncated to an integer: cost 100
			// with inc 10 at level 3 becomes 110, then 121.
			for (int i = 0; i < lv - 1; i++) {
				cost += cost * inc / 100;
			}
			// Owning artifact 13 cuts the price by its effect percent, truncated to int: 121 with
			// effect 20 becomes 121 - 24 = 97.
			if (GameScene.Instance.m_ArtifactData.Artifact13Lv > 0) {
				cost -= cost * (int)GameScene.Instance.m_ArtifactData.Artifact13Effect / 100;
			}
			g_BuyCost = (BigInteger)cost;
		}
		Util.SetText (BtnTxt, EditText.AddString (Public_Argument.GET.GetBigIntStr (g_BuyCost, false)));

		// Locked and unbought artifacts share the level-0 label, because lv was reset to 0 above
		// for the locked case.
		if (lv == 0) {
			GameScene.Instance.SetText (BtnTxt2, 100057);
		}
		else {
			GameScene.Instance.SetText (BtnTxt2, 100056);
		}

		// Moves the currency icon left by 8 units per character of the price text, so a
		// 5-character price puts it at x = -48.
		Vector3 tmpv = MoneyIcon.rectTransform.localPosition;
		tmpv.x = -8 - BtnTxt.text.Length * 8;
		MoneyIcon.rectTransform.localPosition = tmpv;
	}

	public void SetUnlockInfo (int num)
	{
		// Type selects which progress counter is shown against the unlock requirement; type 15 and
		// unknown types show 0.
		int type = Table.Data_Artifact [num].Type;
		int nowvalue = 0;
		switch (type) {
			case 1:
                nowvalue = GameScene.Instance.OASIS_LV;
				break;
			case 2:
				nowvalue = GameScene.Instance.m_Achievement.TapCount;
				break;
			case 3:
				nowvalue = GameScene.Instance.m_LvSave.SeedLv;
				break;
			case 4:
				nowvalue = GameScene.Instance.m_Achievement.UsingSeedCount;
				break;
			case 5:
				nowvalue = GameScene.Instance.m_Achievement.TotalSeedCount;
				break;
			case 6:
				nowvalue = GameScene.Instance.CalcQuestTotalLevel();
				break;
			case 7:
				// Counts how many quest tabs have reached level 1 or more.
				for (int i = 0; i < Table.Data_Quest_Tab.Count; i++) {
					int lv = GameScene.Instance.GetLevel (i + (int)QuestTabIndex.Quest1); //クエスト値の場合、データテーブルの最初のID値を足して下さい。
					if (lv > 0) {
						nowvalue++;
					}
				}
				break;
			case 8:
				nowvalue = GameScene.Instance.CalcExploreTotalLevel ();
				break;
			case 9:
				nowvalue = GameScene.Instance.m_Achievement.ExploreCount;
				break;
			case 10:
				nowvalue = GameScene.Instance.m_Achievement.PlayNoteCount;
				break;
			case 11:
				nowvalue = GameScene.Instance.m_Achievement.TapDialogCount;
				break;
			case 12:
				nowvalue = GameScene.Instance.m_Achievement.GetBonusCount;
				break;
			case 13:
				nowvalue = GameScene.Instance.m_Achievement.ArtifactCount;
				break;
			case 14:
				nowvalue = GameScene.Instance.m_Achievement.ResetCount;
				break;
			case 15:
				break;
			default:
				nowvalue = 0;
				break;

		}
		GameScene.Instance.SetText (UnlockTxt, Table.Data_Artifact [num].UnlockInfo, Table.Data_Artifact [num].UnlockType, nowvalue, Table.Data_Artifact [num].UnlockType);

	}

	//購入関連
	public void ClickeventArtifact ()
	{
		// Returns without any effect when the balance is below the price.
		if (CalcSystem.Instance.SAVE_PIECE < g_BuyCost) {
			return;
		}

		CalcSystem.Instance.SAVE_PIECE -= g_BuyCost;
		SoundManager.PlayEffect ("levelup");
		PlayBtnAni ("Click");

		ArtifactTabIndex2 artifactIndex = (ArtifactTabIndex2)g_ListIndex;
		// firstpurchased is true when SetArtifactLevel returns 1 for the raised level.
		bool firstpurchased = (GameScene.Instance.SetArtifactLevel(artifactIndex, GameScene.Instance.m_ArtifactData.GetArtifactLv(artifactIndex) + 1) == 1);

        // These artifacts change systems outside this panel, so those systems are refreshed at
        // once.
        switch (g_ListIndex) {
		  case (int)ArtifactTabIndex2.Artifact02:
                GameScene.Instance.RefreshTapHeart ();
			    break;
		case (int)ArtifactTabIndex2.Artifact04:
                GameScene.Instance.RefreshSeed ();
			    break;
		case (int)ArtifactTabIndex2.Artifact06:
			// 決定した効果
			UIControlManager.Instance.RefreshQuestData();
                break;
		}
		// Rebuilding the row recomputes the value, the effect and the next price for the new level
		// before buttons and totals are refreshed.
		SetArtifactData (g_ListIndex);
		UIControlManager.Instance.CheckBtnInteractable ();
		GameScene.Instance.CalcTotalHeartEffect ();

		PanelMenu panel = Util.GetParent<PanelMenu>(transform);
        if (panel != null) 
        	panel.UpdateSubInfo();
        // The artifact achievement check runs only for a first purchase.
        if (firstpurchased) {
        	UIControlManager.Instance.CheckArtifactAchievement();
			// 以降チェックを行わない。
        	firstpurchased = false;
        }
    }

	public void SetArtifactEffect (int num, float value)
	{
		GameScene.Instance.m_ArtifactData.SetArtifactEffect ((ArtifactTabIndex2)num, value);
	}

	public void ClickArtifactDetailInfo ()
	{
		SoundManager.PlayEffect ("button");
		// Reuses an open popup and loads one only when none is found.
		ArtifactInfo info = UIControlManager.Instance.GetPopup<ArtifactInfo> ("Popup_ArtifactInfo");
		if (info == null) {
			GameObject obj = UIControlManager.Instance.LoadPopup ("Popup_ArtifactInfo", true);
			if (obj != null) info = obj.GetComponent<ArtifactInfo> ();
		}
		// Passes the value from the last SetArtifactData call along with the shared total heart
		// effect.
		if (info != null) info.SetArtifactDetailInfo (g_ListIndex, g_value, GameScene.Instance.m_ArtifactData.ArtifactTotalHeartEffect);
	}

	//ボタン類の有無
	private void OnButtonInfo ()
	{
		// Hides the disabled overlay and shows the price, the label and the currency icon;
		// MoneyIcon may be unassigned, hence the check.
		Disable.SetActive (false);
		BtnTxt.gameObject.SetActive (true);
		BtnTxt2.gameObject.SetActive (true);
		if (MoneyIcon != null) {
			MoneyIcon.gameObject.SetActive (true);
		}
	}
	private void OffButtonInfo ()
	{
		Disable.SetActive (true);
		BtnTxt.gameObject.SetActive (false);
		BtnTxt2.gameObject.SetActive (false);
		if (MoneyIcon != null) {
			MoneyIcon.gameObject.SetActive (false);
		}
	}

	// 所有しているか？のチェック等を行いボタンの制御などを行う
	public override void CheckBtnInteractable ()
	{
		// MaxLv?
		if (GameScene.Instance.GetArtifactLevel((ArtifactTabIndex2)g_ListIndex) >= Table.Data_Artifact[g_ListIndex].MaxLv) {
			// At max level the button is disabled and its price text is replaced by the max label,
			// overriding what SetArtifactCost wrote.
			if (Btn != null) {
				Btn.interactable = false;
			}
			if (BtnTxt != null) {
				GameScene.Instance.SetText (BtnTxt, 100224);
			}
			// The new-item marker is updated on both paths.
			UpdateNewPoint (MenuIndex.Artifact);
			return;
		}
		if (Btn != null) {
			// Buying needs enough pieces and an unlocked artifact.
			Btn.interactable = (CalcSystem.Instance.SAVE_PIECE >= g_BuyCost) && !GameScene.Instance.IsArtifactLocked ((ArtifactTabIndex2)g_ListIndex);
		}
		UpdateNewPoint (MenuIndex.Artifact);
	}

	// PanelGroupのFunctionに登録したので、こちら名前が同じで実態を移す必要があり
	public override void SetData (int idx)
	{
		// 同じ名称なので、この処理だけ記載せずFunctionへ登録
		SetArtifactData (idx);
	}
}
