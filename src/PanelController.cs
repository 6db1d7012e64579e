/*
 * Shows and buys upgrades for one row indexed by OasisTapIndex. SetData and UpdatePanelData run
 * SetOasisData, which fills the name, icon, info text and progress slider, then calls SetOasisCost
 * to price the purchase into g_BuyCost and CheckBtnInteractable to enable the button. A click goes
 * to ClickeventOasis. For the Oasis and Seed rows it spends saved hearts and raises the level by
 * Scope; for the others it opens a buy popup. In both cases it then reruns SetOasisData.
 * g_ListIndex, stored by SetOasisData, selects the row for the later click, refresh and cost
 * calls.
 */
using UnityEngine;
using UnityEngine.UI;
using ScottGarland;

public class PanelController : PanelCommon
{
	public Text Nametxt;
	public GameObject RewardBtn;
	public Image Icon;
	public Image MoneyIcon; // DayEvent
	public Image UnitIcon;
	public GameObject Boost;
	public Text Infotxt;

	public Text BtnTxt;
	public Text BtnTxt2;
	/// <summary>
	/// Price for the current row, set by SetOasisCost: a heart cost for the Oasis-range rows and a
	/// gem cost from Cloud up. ClickeventOasis and CheckBtnInteractable compare it with the saved
	/// currency.
	/// </summary>
	private BigInteger g_BuyCost = new BigInteger();
	
	public Text Timetxt;
	public Text ExploerText;
	public Text RequiredTxt;
	public Slider Sliderbar;
	public Slider Option_Slider;

	public GameObject[] Star;

	public Text Txt_Boost;

	public Button DetailBtn;
	/// <summary>
	/// Last computed multiplier per row; -1 means none yet, so the first computation after enabling
	/// records a value without showing the Boost banner.
	/// </summary>
	private BigInteger old_SeedIncrease = new BigInteger(-1);
	private BigInteger old_HeartIncrease = new BigInteger(-1);

	[HideInInspector]
	public bool g_isOasisLevup;

	/// <summary>
	/// Picks the BtnTxt2 label: Oasis and Seed share one text id, while other rows use one id at
	/// level 0 and another once bought.
	/// </summary>
	public void CalcNextValue(int num)
	{

		int Lv  = GameScene.Instance.GetLevel (num);


		if (num == (int)OasisTapIndex.Oasis) {
			GameScene.Instance.SetText (BtnTxt2, 100069, new object[0]);
		} else if (num == (int)OasisTapIndex.Seed) {
			GameScene.Instance.SetText (BtnTxt2, 100069, new object[0]);
		} else {
			if (Lv == 0) {
				GameScene.Instance.SetText (BtnTxt2, 100000, new object[0]);
			} else {
				GameScene.Instance.SetText (BtnTxt2, 100001, new object[0]);
			}

		}
	}
	public void SetOasisData(int num){
		if (false == Table.Data_Oasis_Tab.ContainsKey (num))
			return;
		
		BigInteger value = new BigInteger ();

		int lv = GameScene.Instance.GetLevel(num);
		// The index stored here is what later clicks, cost refreshes and detail buttons read.
		g_ListIndex = num;
		GameScene.Instance.SetText (Nametxt, 100070, new object[]{ lv, new sConv(num) });

		if (null != Option_Slider) {
			Option_Slider.gameObject.SetActive (false);
		}

		switch (g_ListIndex)
		{
			// Tap++
		case (int)OasisTapIndex.Oasis:
			{
				BigInteger increase = (BigInteger)Table.Data_Oasis_Tab [num].HeartIncrease;
				Option_Slider.gameObject.SetActive (true);
				OptionSlider (num);
				// Walks levels 2 to lv and, for each table row whose OasisLv equals that level,
				// multiplies by the row's Increase over 100; rows are keyed 1000 + j and missing
				// keys are skipped. Example: one row with OasisLv 10 and Increase 200, at lv 12,
				// gives the base HeartIncrease times 2.
				for (int i = 0; i < lv - 1 ; ++i) {
					for(int j=0; j < Table.Data_Oasis_Up.Count; ++j){
						int key = 1000 + j;
						if(Table.Data_Oasis_Up.ContainsKey(key) == false)
							continue;
						if(i + 2 == Table.Data_Oasis_Up[key].OasisLv){
							increase *= (BigInteger)(Table.Data_Oasis_Up[key].Increase / 100);
						}
					}
				}
				// The banner fires only when the multiplier grows past an already recorded value
				// and no banner is showing; DeactivatePanel hides it after 3 seconds.
				if (old_HeartIncrease < increase) {
					if (old_HeartIncrease != -1 && false == Boost.activeSelf) {
						GameScene.Instance.SetText (Txt_Boost, 100067, new object[]{ 2 });
						Boost.SetActive (true);
						Invoke ("DeactivatePanel", 3);
					}
					old_HeartIncrease = increase;
				}
				
				GameScene.Instance.SetText (Infotxt, 100068, new object[]{ Public_Argument.GET.GetBigIntStr (Heart.TapHeart, false) });
				Icon.sprite = (Sprite)Resources.Load (Table.Data_Oasis_Tab [num].IconName, typeof(Sprite));
				SetMoneyIcon ("ui/ico_heart");
				UnitIcon.enabled = true;
				UnitIcon.sprite = (Sprite)Resources.Load ("ui/minicon_tab", typeof(Sprite));
				Infotxt.rectTransform.sizeDelta = new Vector2 (300.0f, 80.0f);
			}
			break;

			// Auto++
		case (int)OasisTapIndex.Seed:
			{
				BigInteger increase = (BigInteger)Table.Data_Oasis_Tab [num].HeartIncrease;
				// Without a slider this returns before SetOasisCost and the button wiring below
				// run.
				if (null == Option_Slider)
					return;
				Option_Slider.gameObject.SetActive (true);
				OptionSlider (num);
				for (int i = 0; i < lv - 1 ; ++i) {
					for(int j=0; j < Table.Data_Seed_Up.Count; ++j){
						int key = 1100 + j;
						if(Table.Data_Seed_Up.ContainsKey(key) == false)
							continue;
						if(i + 2 == Table.Data_Seed_Up[key].SeedLv){
							increase *= (BigInteger)(Table.Data_Seed_Up[key].Increase / 100);
						}
					}
				}
				if (old_SeedIncrease < increase) {
					if (old_SeedIncrease != -1 && false == Boost.activeSelf) {
						GameScene.Instance.SetText (Txt_Boost, 100065, new object[]{ 3 });
						Boost.SetActive (true);
						Invoke ("DeactivatePanel", 3);
					}
					old_SeedIncrease = increase;
				}
				GameScene.Instance.SetText (Infotxt, 100066, new object[]{ Public_Argument.GET.GetBigIntStr (CalcSystem.Instance.SEED_HEART, false) });
				Icon.sprite = (Sprite)Resources.Load (Table.Data_Oasis_Tab [num].IconName, typeof(Sprite));
				SetMoneyIcon ("ui/ico_heart");
				UnitIcon.enabled = true;
				UnitIcon.sprite = (Sprite)Resources.Load ("ui/minicon_time", typeof(Sprite));
				Infotxt.rectTransform.sizeDelta = new Vector2 (300.0f, 80.0f);
			}
			break;

			// Oasis
		case (int)OasisTapIndex.Cloud:
		case (int)OasisTapIndex.Waterhole:
		case (int)OasisTapIndex.Rain:
		case (int)OasisTapIndex.Wind:
			{
				// Linear level value: InitValue plus HeartIncrease per level beyond 1, e.g.
				// InitValue 5, HeartIncrease 2 and lv 4 give 11.
				value = (BigInteger)(Table.Data_Oasis_Tab [num].InitValue + Table.Data_Oasis_Tab [num].HeartIncrease * (lv - 1));
				if(num == (int)OasisTapIndex.Rain){
					// Rain and Wind also publish the value to CalcSystem as an int.
					CalcSystem.Instance.RainValue = BigInteger.ToInt32(value);
				} else if( num == (int)OasisTapIndex.Wind){
					CalcSystem.Instance.WindValue = BigInteger.ToInt32(value);
				}
				GameScene.Instance.SetText (Infotxt, Table.Data_Oasis_Tab [num].Info, new object[]{ value });
				Icon.sprite = (Sprite)Resources.Load (Table.Data_Oasis_Tab [num].IconName, typeof(Sprite));
				MoneyIcon.sprite = (Sprite)Resources.Load ("ui/ico_gem", typeof(Sprite));
				UnitIcon.enabled = false;
				Infotxt.rectTransform.sizeDelta = new Vector2 (332.2f, 80.0f);
			}
			break;
		case (int)OasisTapIndex.Goddess:
		case (int)OasisTapIndex.Spring:
		case (int)OasisTapIndex.Flower:
		case (int)OasisTapIndex.Mirage:
			{
				value = (BigInteger)(Table.Data_Oasis_Tab [num].InitValue + Table.Data_Oasis_Tab [num].HeartIncrease * (lv - 1));
				GameScene.Instance.SetText (Infotxt, Table.Data_Oasis_Tab [num].Info, new object[]{ value });
				Icon.sprite = (Sprite)Resources.Load (Table.Data_Oasis_Tab [num].IconName, typeof(Sprite));
				MoneyIcon.sprite = (Sprite)Resources.Load ("ui/ico_gem", typeof(Sprite));
				UnitIcon.enabled = false;
				Infotxt.rectTransform.sizeDelta = new Vector2 (332.2f, 80.0f);
			}
			break;
		default:
			break;
		}

		SetOasisCost (num);
		if (null != Btn) {
			// Clearing first keeps repeated refreshes from stacking handlers, which would run the
			// purchase once per stacked handler.
			Btn.onClick.RemoveAllListeners();
			Btn.onClick.AddListener (() => ClickeventOasis ());
		}

		if (null != DetailBtn) {
			DetailBtn.onClick.RemoveAllListeners ();
			// Only Seed and Oasis get a detail handler; other rows leave DetailBtn with no
			// listener.
			if (num == (int)OasisTapIndex.Seed) { // auto incrementer info
				DetailBtn.onClick.AddListener (() => ClickSeedDetailInfo ());
			} else if( num == (int)OasisTapIndex.Oasis) {
				DetailBtn.onClick.AddListener (() => ClickOasisDetailInfo ());
			}
		}
	}

	/// <summary>
	/// Prefers the day event's sprite: the default icon at path is loaded only when no
	/// DayEventController is present or its LoadUI returns null.
	/// </summary>
	void SetMoneyIcon(string path){
		if (null != MoneyIcon) {
			DayEventController dayevent_controller = MoneyIcon.GetComponent<DayEventController> ();
			Sprite event_sprite = null;
			if ( null != dayevent_controller ) {
				event_sprite = dayevent_controller.LoadUI (true);
			}

			if (null == event_sprite) {
				MoneyIcon.enabled = true;
				MoneyIcon.sprite = (Sprite)Resources.Load (path, typeof(Sprite));
			}
		}
	}

	public void SetOasisCost(int num){
		if (false == Table.Data_Oasis_Tab.ContainsKey (num))
			return;

		BigInteger TotalBuyCost = new BigInteger ();

		int lv = GameScene.Instance.GetLevel(num);
		
		// The branches rely on enum order: rows from Goddess and from Cloud use the fixed gem cost
		// CostG, and lower rows from Oasis use a growing heart cost.
		if(num >= (int)OasisTapIndex.Goddess){
			g_BuyCost = (BigInteger)Table.Data_Oasis_Tab[num].CostG;
			Util.SetText (BtnTxt, EditText.AddString (new string[] { Table.Data_Oasis_Tab[num].CostG.ToString() }));
			
			GameScene.Instance.SetText (BtnTxt2, 100069, new object[0]);
		}else if (num >= (int)OasisTapIndex.Cloud) {
			g_BuyCost = (BigInteger)Table.Data_Oasis_Tab[num].CostG;
			Util.SetText (BtnTxt, EditText.AddString (new string[] { Table.Data_Oasis_Tab[num].CostG.ToString() }));

			GameScene.Instance.SetText (BtnTxt2, 100069, new object[0]);
		} else if (num >= (int)OasisTapIndex.Oasis) {
			CalcNextValue (num);
			g_BuyCost = (BigInteger)Table.Data_Oasis_Tab[num].CostH;
			// Grows CostH by CostIncrease percent per step (integer division) and sums the prices
			// from step lv-2 on, so the total covers Scope consecutive levels. Example with CostH
			// 100, CostIncrease 10, lv 3 and Scope 2: the prices are 110, 121 and 133, and the
			// total is 121 + 133 = 254. At lv 1 the base CostH itself is added below.
			for (int i=0; i < lv + (GameScene.Instance.Scope - 1) - 1; ++i) {
				g_BuyCost = g_BuyCost + ((g_BuyCost * (BigInteger)Table.Data_Oasis_Tab[num].CostIncrease) / 100);
				if(i >= lv -2) {
					TotalBuyCost += g_BuyCost;
				}
			}
			if(lv -1 == 0 ) {
				TotalBuyCost += (BigInteger)Table.Data_Oasis_Tab[num].CostH;
			}
			if(TotalBuyCost != 0) {
				// Artifact discounts take Effect percent off the total: Artifact2 for Oasis and
				// Artifact5 for Seed.
				if(GameScene.Instance.m_ArtifactData.Artifact2Lv > 0 && num == (int)OasisTapIndex.Oasis){
					TotalBuyCost -= ((TotalBuyCost * (BigInteger)(int)GameScene.Instance.m_ArtifactData.Artifact2Effect) / 100);
				}
				if(GameScene.Instance.m_ArtifactData.Artifact5Lv > 0 && num == (int)OasisTapIndex.Seed){
					TotalBuyCost -= ((TotalBuyCost * (BigInteger)(int)GameScene.Instance.m_ArtifactData.Artifact5Effect) / 100);
				}
				g_BuyCost = TotalBuyCost;
				Util.SetText (BtnTxt, EditText.AddString (new string[] { Public_Argument.GET.GetBigIntStr (TotalBuyCost, false) }));
			} else {
				Util.SetText (BtnTxt, EditText.AddString (new string[] { Public_Argument.GET.GetBigIntStr (g_BuyCost, false) }));
			}
			
			Btn.interactable = (g_BuyCost <= CalcSystem.Instance.SAVE_HEART);
		}
		// Places the currency icon left of the label, 8 units per character: a five-character
		// label gives x = -48.
		float xPos =  -8 - BtnTxt.text.Length * 8;
		Vector3 pos = MoneyIcon.rectTransform.localPosition;
		pos.x = xPos;
		MoneyIcon.rectTransform.localPosition = pos;

		CheckBtnInteractable ();
	}
	
	public void ClickeventOasis(){
		SoundManager.PlayEffect ("levelup");
		switch (g_ListIndex) {
		case (int)OasisTapIndex.Oasis:
			{
				// The sound has already played even if this check fails and nothing is bought.
				if (CalcSystem.Instance.SAVE_HEART >= g_BuyCost) {
					PlayBtnAni ("Click");
					// The level rises by Scope, matching the number of levels SetOasisCost priced.
					GameScene.Instance.OASIS_LV += GameScene.Instance.Scope;
					CalcSystem.Instance.SAVE_HEART -= g_BuyCost;
						
					OptionSlider(g_ListIndex);
					UIControlManager.Instance.UpdateActiveTutorial (false, ActTutoMgr.eTRIGGER.None, 0);
				}
			}
			break;
		case (int)OasisTapIndex.Seed:
			{
				if (CalcSystem.Instance.SAVE_HEART >= g_BuyCost) {
					PlayBtnAni ("Click");
					GameScene.Instance.SEED_LV += GameScene.Instance.Scope;
					CalcSystem.Instance.SAVE_HEART -= g_BuyCost;
					
					// After a Seed purchase, a locked Artifact03 unlocks once SeedLv reaches its
					// UnlockType: a notice shows and its level is set to 0.
					if(GameScene.Instance.IsArtifactLocked(ArtifactTabIndex2.Artifact03)
						 && GameScene.Instance.m_LvSave.SeedLv >= Table.Data_Artifact[(int)ArtifactTabIndex2.Artifact03].UnlockType)
					{
						Notice_Popup popup = UIControlManager.Instance.ShowPopupNotice(true);
						if(null != popup){
							popup.SetDataArtifact ((int)ArtifactTabIndex2.Artifact03);
						}
						GameScene.Instance.SetArtifactLevel(ArtifactTabIndex2.Artifact03 , 0);
					}
				}
			}
			break;
		case (int)OasisTapIndex.Cloud:
		case (int)OasisTapIndex.Waterhole:
		case (int)OasisTapIndex.Rain:
		case (int)OasisTapIndex.Wind:
		case (int)OasisTapIndex.Goddess:
		case (int)OasisTapIndex.Spring:
		case (int)OasisTapIndex.Flower:
		case (int)OasisTapIndex.Mirage:	
			{
				// Gem rows are bought through BuyPopup rather than here.
				PlayBtnAni ("Click");
				BuyPopup pop = UIControlManager.Instance.PopBuy ();
				Util.CheckAction (pop, () => pop.SetData (g_ListIndex));
			}
			break;
		default:
			break;
		}
		// Rebuilds the row from the new level so the cost, text and slider reflect the purchase.
		SetOasisData (g_ListIndex);
		UIControlManager.Instance.UpdatePanelSubInfo ();
	}

	public override void UpdatePanelData(){
		SetOasisData (g_ListIndex);
	}
	
	public override void CheckBtnInteractable(){
		// Rows from Cloud up stay locked until OASIS_LV reaches their Oasis_Level, and then also
		// need enough gems and a level under MaxLv.
		if (g_ListIndex >= (int)OasisTapIndex.Cloud) {
			if (Table.Data_Oasis_Tab [g_ListIndex].Oasis_Level <= GameScene.Instance.OASIS_LV) {
				OnButtonInfo();
				if(null != Btn ){
					Btn.interactable = (g_BuyCost <= CalcSystem.Instance.SAVE_GEM && Table.Data_Oasis_Tab[g_ListIndex].MaxLv > GameScene.Instance.GetLevel(g_ListIndex) );
				}
			} else {
				if(null != Btn ){
					Btn.interactable = false;
				}
				OffButtonInfo(Table.Data_Oasis_Tab [g_ListIndex].Oasis_Level);
			}
		} else {
			OnButtonInfo();
			if(g_ListIndex >= (int)OasisTapIndex.Oasis && null != Btn){
				Btn.interactable = (g_BuyCost <= CalcSystem.Instance.SAVE_HEART);
			}
		}
		
		UpdateNewPoint (MenuIndex.Oasis);
	}

	void OnButtonInfo(){
		if(null != BtnTxt ){
			BtnTxt.gameObject.SetActive (true);
		}
		if(null != BtnTxt2 ){
			BtnTxt2.gameObject.SetActive (true);
		}
		if(null != MoneyIcon ){
			MoneyIcon.gameObject.SetActive (true);
		}
		if (null != Disable) {
			Disable.SetActive(false);
		}
	}

	void OffButtonInfo(int lv){
		if(null != BtnTxt ){
			BtnTxt.gameObject.SetActive (false);
		}
		if(null != BtnTxt2 ){
			BtnTxt2.gameObject.SetActive (false);
		}
		if(null != MoneyIcon ){
			MoneyIcon.gameObject.SetActive (false);
		}
		if (null != Disable) {
			Disable.SetActive(true);
		}
		if(null != RequiredTxt ){
			// Levels of 999 or more show a different text without a number.
			if(lv < 999){
				GameScene.Instance.SetText (RequiredTxt, 100072, new object[]{ lv });
			} else {
				GameScene.Instance.SetText (RequiredTxt, 100223, new object[0]);
			}
		}
	}

	public void DeactivatePanel() {
		if (null != Boost) {
			Boost.SetActive(false);
		}
	}

	/// <summary>
	/// Sets Option_Slider to the progress between the upgrade thresholds around the current level.
	/// The first row whose level exceeds lv is the target, and the previous row (or 0) is the
	/// start. Example with thresholds 10 and 25 at lv 12: maxValue 15, value 2. Past every
	/// threshold both stay 0.
	/// </summary>
	public void OptionSlider(int index) {
		if (null == Option_Slider)
			return;
		int prev_lv = 0;
		int new_lv = 0;
		int lv = GameScene.Instance.GetLevel(index);
		if (index == (int)OasisTapIndex.Oasis) {
			for(int i=0; i < Table.Data_Oasis_Up.Count; ++i) {
				int key = 1000 + i;
				if(Table.Data_Oasis_Up.ContainsKey(key) == false)
					continue;
				if(lv < Table.Data_Oasis_Up[key].OasisLv)
				{
					if(i == 0){
						prev_lv = 0;
					} else{
						prev_lv = Table.Data_Oasis_Up[1000 + (i-1)].OasisLv;
					}
					new_lv = Table.Data_Oasis_Up[key].OasisLv;
					break;
				}
			}
		} else if (index == (int)OasisTapIndex.Seed) {
			for(int i=0; i < Table.Data_Seed_Up.Count; ++i){
				int key = 1100 + i;
				if(Table.Data_Seed_Up.ContainsKey(key) == false)
					continue;
				if(lv < Table.Data_Seed_Up[key].SeedLv)
				{
					if(i == 0){
						prev_lv = 0;
					} else{
						prev_lv = Table.Data_Seed_Up[1100 + (i-1)].SeedLv;
					}
					new_lv = Table.Data_Seed_Up[key].SeedLv;
					break;
				}
			}
		} else {
			// Rows other than Oasis and Seed use the quest table keyed 2000 + i.
			for(int i=0; i < Table.Data_Quest_Up.Count; ++i) {
				int key = 2000 + i;
				if(Table.Data_Quest_Up.ContainsKey(key) == false)
					continue;
				if( lv < Table.Data_Quest_Up[key].QuestLv){
					if(i == 0){
						prev_lv = 0;
					} else{
						prev_lv = Table.Data_Quest_Up[2000 + (i-1)].QuestLv;
					}
					new_lv = Table.Data_Quest_Up[key].QuestLv;
					break;
				}
			}
		}

		Option_Slider.maxValue = new_lv - prev_lv;
		Option_Slider.value = lv - prev_lv;
	}

	public void ClickSeedDetailInfo() {
		SoundManager.PlayEffect ("button");
		DetailInfo popup = UIControlManager.Instance.ShowChild<DetailInfo> ("Popup_DetailInfo", true);
		if (null != popup) {
			popup.SetSeedDetailInfo (g_ListIndex);			
		}
	}

	public void ClickOasisDetailInfo() {
		SoundManager.PlayEffect ("button");
		DetailInfo popup = UIControlManager.Instance.ShowChild<DetailInfo> ("Popup_DetailInfo", true);
		if (null != popup) {
			popup.SetOasisDetailInfo (g_ListIndex);			
		}
	}

	public override void SetData(int idx) {
		SetOasisData (idx);
	}

	public override void UpdateCost() {
		SetOasisCost (g_ListIndex);
	}

	/// <summary>
	/// Resetting to -1 stops the first refresh after re-enabling from showing the Boost banner, and
	/// any banner still open is hidden.
	/// </summary>
	public void OnDisable() {
		old_HeartIncrease = -1;
		old_SeedIncrease = -1;
		DeactivatePanel ();
	}
}
