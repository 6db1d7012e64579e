/*
 * Drives one row of the level-up palace list: it shows the level, reward, cycle timer and
 * next-level cost, lets the player buy levels with hearts, and collects a finished cycle's reward.
 * SetQuestData is the entry point, and SetData and UpdatePanelData also reach it. It caches the
 * save record and index, replays the upgrade effects, then calls SetQuestCost, which stores the
 * price in g_BuyCost for the click handler and the button check. Update polls the cached record
 * every frame to move the slider and timer, and it reveals the reward button once a cycle has
 * ended. GetQuestReward pays out and restarts the cycle by writing a new end time into that same
 * record.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using ScottGarland;

// 레벨업 궁전 패널관리
public class QuestPanel : PanelCommon
{
    public Text Nametxt;    // 궁전 이름 텍스트
    public GameObject RewardBtn; // 보상 버튼
    public Image Icon;      // 궁전 아이콘
    public Image MoneyIcon;
    public GameObject Boost;
    public Text Infotxt;    // 텍스트 정보
    public Text BtnTxt;     // 버튼 텍스트
    public Text BtnTxt2;    // 버튼 텍스트2 단계
    public Text Timetxt;    // 남은 시간 텍스트
    public Slider Sliderbar;    // 슬라이더 바
    public Slider Option_Slider;
    public Text Txt_Boost;

    public Button DetailBtn;                // 설명 버튼
    [HideInInspector]
    public bool g_isOasisLevup = false;     // 오아시스 레벨업을 할 수 있는지 여부 (채광권 획득 유도 할 목적)

    /// <summary>
    /// Price of the next purchase as computed by SetQuestCost. ClickeventQuest deducts it and
    /// CheckBtnInteractable compares it with the heart balance, so it must be refreshed before
    /// either of them runs.
    /// </summary>
    BigInteger g_BuyCost = new BigInteger();            // 구매비용
    /// <summary>
    /// Position of this quest in the save array, derived from g_ListIndex minus
    /// QuestTabIndex.Quest1.
    /// </summary>
    int zero_index;         // 배열 인덱스

    TimeSpan g_ConvertTimer;
    /// <summary>
    /// Save record obtained from GameScene. Update reads it, and GetQuestReward writes InComplete
    /// and EndTime into it. While it is null, Update does nothing.
    /// </summary>
    QuestSaveDataEx data;

    /// <summary>
    /// Latch so the reward-ready UI is applied only on the first frame a reward becomes
    /// collectable. It is cleared while a cycle runs or when the panel is rebuilt.
    /// </summary>
    bool set_rewardable = false;
    /// <summary>
    /// Last seen speed and heart multipliers. The value -1 means no baseline yet, so the first
    /// SetQuestData after enabling only records the values and shows no boost notice.
    /// </summary>
    int old_TimeReduce = -1;
    BigInteger old_QuestIncrease = new BigInteger(-1);

    /// <summary>
    /// 업데이트
    /// </summary>
    public void Update()
    {
        if (data == null)
            return;

        // A reward is ready when no cycle is in progress and the quest has been bought at least
        // once.
        bool rewardable = (data.InComplete == false && GameScene.Instance.GetLevel(g_ListIndex) > 0);

        if (rewardable)
        {
            if (!set_rewardable)
            {
                set_rewardable = true;
                if (RewardBtn != null) { RewardBtn.SetActive(rewardable); }
                if (Sliderbar != null) { Sliderbar.value = Sliderbar.maxValue; }
                // While the reward waits to be collected, the timer text shows the full cycle
                // length instead of a countdown.
                Util.SetText(Timetxt, Util.GetTimeString(new TimeSpan(0, 0, 0, (int)GameScene.Instance.GetQuestSliderSec(this.zero_index)), "hhmmss"));
            }
            return;
        }
        // An end time of MinValue means no cycle has been started, so the slider and timer are
        // left unchanged.
        if (data.EndTime == DateTime.MinValue)
            return;

        set_rewardable = false;
        float slider_max = GameScene.Instance.GetQuestSliderSec(this.zero_index);

        // Remaining time is measured against the client clock held by CWebManager.
        TimeSpan time_remain = (data.EndTime - CWebManager.Instance.CLIENT_T);
        if (time_remain.TotalSeconds <= 0)
        {
            Sliderbar.value = 0;
            if (Timetxt != null && Timetxt.enabled)
            {
                Util.SetText(Timetxt, "00:00:00");
            }
        }
        else
        {
            // The slider fills as time passes: a 60 s cycle with 15 s left gives a value of 45 on
            // a max of 60.
            Sliderbar.value = slider_max - (float)time_remain.TotalSeconds;         // 슬라이더 업데이트
            if (Timetxt != null && Timetxt.enabled)
            { Util.SetText(Timetxt, Util.GetTimeString(time_remain, "hhmmss")); }
        }
    }
    /// <summary>
    /// Once started, this coroutine calls CheckCalcType every second with type 2 and this quest's
    /// heart amount, and it loops until it is stopped.
    /// </summary>
    IEnumerator SliderControl(bool bSkip = false)
    {
        WaitForSeconds waitSec = new WaitForSeconds(1);

        while (true)
        {
            yield return waitSec;
            CalcSystem.Instance.CheckCalcType(2, GameScene.Instance.GetQuestHeart(this.g_ListIndex), bSkip);
        }
    }
    /// <summary>
    /// 다음 값 계산
    /// </summary>
    public void CalcNextValue(int num)
    {
        int nValue = GameScene.Instance.GetLevel(num);
        // Level 0 means the quest has not been bought yet, so the button shows the start label;
        // any higher level shows the level-up label.
        if (nValue == 0)
        {
            GameScene.Instance.SetText(BtnTxt2, 100000);//"시작하기!"
        }
        else
        {
            GameScene.Instance.SetText(BtnTxt2, 100001);//"레벨업!"
        }
    }
    /// <summary>
    /// 궁전 보상 설정
    /// </summary>
    public void SetQuestData(int num)
    {
        set_rewardable = false;
        this.g_ListIndex = num;
        this.zero_index = this.g_ListIndex - (int)QuestTabIndex.Quest1;
        // The record is fetched before the table check, so even for a num missing from the table
        // it is cached and Update keeps polling it.
        this.data = GameScene.Instance.GetQuestData(zero_index);

        var dt = Table.Data_Quest_Tab;
        if (!Table.Data_Quest_Tab.ContainsKey(num))
        {
            return;
        }
        if (RewardBtn != null)
        { RewardBtn.SetActive(false); }

        int idxLv = GameScene.Instance.GetLevel(num);
        bool bAuto = GameScene.Instance.GetAuto(num);

        int nSpeedRate = 1;      // 1초에
        TimeSpan time_remain;
        BigInteger nHeart = new BigInteger(dt[num].HeartIncrease);

        GameScene.Instance.SetText(Nametxt, 100070, idxLv, new sConv(num));

        int questReduceAmount = 0; // 소요시간이 어느정도 개선되는지 어필하기위해 계산
        int questIncreaseAmount = 0;

        Option_Slider.gameObject.SetActive(true);
        OptionSlider(num);

        // Replays every upgrade reached so far. Each level L from 2 up to the current level
        // applies the Data_Quest_Up entries (keys from 2000) whose QuestLv equals L.
        for (int i = 0; i < (idxLv - 1); i++)   // Lv.1일때는 검사 안 함
        {
            for (int j = 0; j < Table.Data_Quest_Up.Count; j++)
            {
                int idx = 2000 + j;
                if (!Table.Data_Quest_Up.ContainsKey(idx))
                    continue;

                if ((i + 2) == Table.Data_Quest_Up[idx].QuestLv)
                {
                    if (Table.Data_Quest_Up[idx].Type == 1) // 시간 단축
                    {
                        // Integer arithmetic: SpeedUp 200 turns a rate of 1 into 2, while SpeedUp
                        // 150 leaves it at 1 (1*150/100). The rate multiplies across tiers, but
                        // questReduceAmount keeps only the last tier's value for the notice.
                        nSpeedRate = (nSpeedRate * Table.Data_Quest_Up[idx].SpeedUp / 100);
                        questReduceAmount = Table.Data_Quest_Up[idx].SpeedUp / 100;
                    }
                    else // 획득량 증가
                    {
                        // Each heart tier doubles the base reward. HeartUp is read only for the
                        // amount shown in the notice.
                        nHeart = (nHeart * 2);
                        questIncreaseAmount = Table.Data_Quest_Up[idx].HeartUp / 100;
                    }
                }
            }
        }
        // The boost notice appears only when a multiplier grew since the previous call, a baseline
        // exists and no notice is already showing. DeactivatePanel hides it again after 3 seconds.
        if (old_TimeReduce < nSpeedRate)
        {
            if (old_TimeReduce != -1 && Boost.activeSelf == false)
            {
                GameScene.Instance.SetText(Txt_Boost, 100059, questReduceAmount);
                Boost.SetActive(true);
                Invoke("DeactivatePanel", 3f);
            }
            old_TimeReduce = nSpeedRate;
        }
        if (old_QuestIncrease < nHeart)
        {
            if (old_QuestIncrease != -1 && Boost.activeSelf == false)
            {
                GameScene.Instance.SetText(Txt_Boost, 100060, questIncreaseAmount);
                Boost.SetActive(true);
                Invoke("DeactivatePanel", 3f);
            }
            old_QuestIncrease = nHeart;
        }
        float cycle_sec = GameScene.Instance.GetQuestPerSec(zero_index);

        if (Sliderbar != null)
        {
            Sliderbar.maxValue = GameScene.Instance.GetQuestSliderSec(this.zero_index);
            Sliderbar.value = 0;
        }

        // A cycle of one second or less under auto play counts as instant. The timer is hidden and
        // the info text shows per-second income instead of the per-cycle reward.
        bool bInstant = (cycle_sec <= 1.0f && bAuto);
        if (Timetxt != null)
        { Timetxt.enabled = (bInstant == false); }

        if (bInstant)
        {
            GameScene.Instance.SetText(Infotxt, 100061, Public_Argument.GET.GetBigIntStr(GameScene.Instance.GetQuestHeartPerSec(this.g_ListIndex), false));

            GameScene.Instance.SetText(Timetxt, 100062);//즉시 보상 완료
        }
        else
        {
            GameScene.Instance.SetText(Infotxt, 100063, Public_Argument.GET.GetBigIntStr(GameScene.Instance.GetQuestHeart(g_ListIndex), false));
            time_remain = System.TimeSpan.FromSeconds(cycle_sec);
            // Whole hours, so a 25-hour cycle reads 25:00:00.
            Util.SetText(Timetxt, string.Format("{0:00}:{1:00}:{2:00}",
                     (int)time_remain.TotalHours, time_remain.Minutes, time_remain.Seconds));
        }

        // The icon is loaded by path from a Resources folder, using the table's IconName.
        Icon.sprite = (Sprite)Resources.Load(Table.Data_Quest_Tab[num].IconName, typeof(Sprite));

        SetQuestCost(num);
        if (Btn != null)
        {
            // Listeners are cleared first because SetQuestData runs again after every purchase.
            // Without this, one click would fire once for each earlier setup.
            Btn.onClick.RemoveAllListeners();
            Btn.onClick.AddListener(() =>
            {
                ClickeventQuest();
            });
        }
        if (DetailBtn != null)
        {
            DetailBtn.onClick.RemoveAllListeners();
            DetailBtn.onClick.AddListener(() =>
            {
                ClickQuestDetailInfo();
            });
        }
        CheckBtnInteractable();
        OnUpdate();
    }

    /// <summary>
    /// 궁전 비용 설정
    /// </summary>
    public void SetQuestCost(int num)
    {
        if (Table.Data_Quest_Tab == null)
            return;

        if (!Table.Data_Quest_Tab.ContainsKey(num))
        {
            return;
        }

        if (MoneyIcon == null) { return; }

        BigInteger total = new BigInteger();

        int nValue = GameScene.Instance.GetLevel(num);
        g_BuyCost = new BigInteger(Table.Data_Quest_Tab[num].Cost);

        // Compounds CostIncrease percent per level and sums the prices of Scope levels starting
        // from the next one. For example, with Cost 100, CostIncrease 10, level 1 and Scope 1, one
        // step gives 110, which is added because i (0) is at least 0, so total is 110. BigInteger
        // division truncates.
        for (int i = 0; i < nValue + (GameScene.Instance.Scope - 1); i++)
        {
            g_BuyCost = g_BuyCost + (g_BuyCost * Table.Data_Quest_Tab[num].CostIncrease / 100);

            if (i >= nValue - 1)
            {
                total += g_BuyCost;
            }
        }
        // At level 0 the loop prices only the levels after the first, so the base price is added
        // here. With Scope 2 the loop adds 110, and this line adds 100, giving 210.
        if (nValue == 0)
        {
            total += new BigInteger(Table.Data_Quest_Tab[num].Cost);
        }

        if (total != 0)
        {
            if ((GameScene.Instance.m_ArtifactData.Artifact9Lv > 0))
            {
                // Artifact9Effect is a percent discount: an effect of 20 turns 210 into 168.
                total -= total * (int)GameScene.Instance.m_ArtifactData.Artifact9Effect / 100;
            }
            g_BuyCost = total;
            Util.SetText(BtnTxt, EditText.AddString(Public_Argument.GET.GetBigIntStr(total, false)));
        }
        else
        {
            Util.SetText(BtnTxt, EditText.AddString(Public_Argument.GET.GetBigIntStr(g_BuyCost, false)));
        }
        this.Btn.interactable = (g_BuyCost <= CalcSystem.Instance.SAVE_HEART);

        CalcNextValue(num);

        // The money icon moves left 8 units for each character of the final button text, starting
        // at -8. For example, "1,234" (5 characters) puts it at x = -48.
        float moneyIconPos = -8 - (BtnTxt.text.Length * 8);
        Vector3 tmp = MoneyIcon.rectTransform.localPosition;
        tmp.x = moneyIconPos;
        MoneyIcon.rectTransform.localPosition = tmp;


    }

    /// <summary>
    /// 퀘스트 클릭 이벤트
    /// </summary>
    public void ClickeventQuest()
    {
        SoundManager.PlayEffect("levelup");
        bool resetMenu = false;
        // A level is bought only when the balance covers g_BuyCost. The sound and the gem refresh
        // happen either way.
        if (CalcSystem.Instance.SAVE_HEART >= g_BuyCost)
        {
            PlayBtnAni("Click");
            // LevelUpQuest reports whether the whole menu must be rebuilt. Otherwise only this
            // panel and the sub info are refreshed, which also recomputes the price.
            resetMenu = GameScene.Instance.LevelUpQuest(g_ListIndex);
            CalcSystem.Instance.SAVE_HEART -= g_BuyCost;
            UIControlManager.Instance.UpdateActiveTutorial(false, ActTutoMgr.eTRIGGER.QUEST_LEVELUP, GameScene.Instance.GetLevel(g_ListIndex));
        }
        CalcSystem.Instance.ShowGem();
        if (resetMenu)
        {
            UIControlManager.Instance.UpdatePanelMenu();
        }
        else
        {
            SetQuestData(g_ListIndex);
            UIControlManager.Instance.UpdatePanelSubInfo();
        }
    }

    public void GetQuestReward()
    {
        int zero_index = this.zero_index;

        if (GameScene.Instance.m_QuestSave.Length < zero_index)
            return;

        SoundManager.PlayEffect("adventure_end");
        Sliderbar.value = 0;
        // Pays this quest's heart reward through CheckCalcType type 2 without skip.
        CalcSystem.Instance.CheckCalcType(2, GameScene.Instance.GetQuestHeart(g_ListIndex), false);
        if (data != null)
        {
            data.InComplete = true;
            float time = GameScene.Instance.GetQuestPerSec(zero_index);
            // Restarts the cycle: the record is marked in progress, with an end time at least 1 s
            // ahead, so Update counts down again instead of showing the reward.
            data.EndTime = CWebManager.Instance.CLIENT_T.AddSeconds(time < 1 ? 1 : time);
        }
        if (RewardBtn != null)
        { RewardBtn.SetActive(false); }

        // Clears the new-point marker for this quest.
        UpdatePoint.SetPointNone(MenuIndex.Quest, g_ListIndex);
        CheckBtnInteractable();

        UIControlManager.Instance.UpdateActiveTutorial(false, ActTutoMgr.eTRIGGER.QUEST_REWARD, g_ListIndex);
        return;
    }
    /// <summary>
    /// 버튼 활성화
    /// </summary>
    public override void CheckBtnInteractable()
    {
        // Interactivity follows the cached g_BuyCost, so SetQuestCost must run first for the
        // result to match the current level.
        if (this.Btn != null)
        {
            this.Btn.interactable = (g_BuyCost <= CalcSystem.Instance.SAVE_HEART);
        }

        this.UpdateNewPoint(MenuIndex.Quest);

    }

    void OnButtonInfo()
    {
        // Shows the cost text, button label and money icon together; OffButtonInfo hides the same
        // three.
        if (BtnTxt != null)
        { BtnTxt.gameObject.SetActive(true); }
        if (BtnTxt2 != null)
        { BtnTxt2.gameObject.SetActive(true); }
        if (MoneyIcon != null)
        { MoneyIcon.gameObject.SetActive(true); }
    }

    void OffButtonInfo(int lv)
    {

        if (BtnTxt != null)
        { BtnTxt.gameObject.SetActive(false); }
        if (BtnTxt2 != null)
        { BtnTxt2.gameObject.SetActive(false); }
        if (MoneyIcon != null)
        { MoneyIcon.gameObject.SetActive(false); }

    }

    /// <summary>
    /// Invoked by name from SetQuestData, so renaming this method would stop the boost notice from
    /// hiding after 3 seconds.
    /// </summary>
    public void DeactivatePanel()
    {
        if (Boost != null)
            Boost.SetActive(false);
    }

    /// <summary>
    /// 레벨업 궁전 슬라이드
    /// </summary>
    public void OptionSlider(int index)
    {
        // Shows progress between upgrade tiers. It picks the first tier whose level threshold is
        // above the current level and measures from the previous tier's threshold, or from 0 for
        // the first tier.
        if (Option_Slider == null)
            return;

        int min_level = 0;
        int max_level = 0;
        int level = GameScene.Instance.GetLevel(index);
        // A quest that has not been bought shows an empty bar.
        if (level == 0)
        {
            Option_Slider.maxValue = 1;
            Option_Slider.value = 0;
            return;
        }

        // The index selects which upgrade table to walk: oasis keys from 1000, seed keys from
        // 1100, and palace keys from 2000 for anything else.
        if (index == (int)OasisTapIndex.Oasis)//오아시스
        {
            for (int i = 0; i < Table.Data_Oasis_Up.Count; i++)
            {
                int idx = 1000 + i;
                if (!Table.Data_Oasis_Up.ContainsKey(idx))
                    continue;
                // With tiers at 10 and 25 and level 12, the second tier matches, so min is 10 and
                // max is 25, and the bar shows 2 of 15.
                if (level < Table.Data_Oasis_Up[idx].OasisLv)
                {
                    if (i == 0)
                        min_level = 0;
                    else
                        min_level = Table.Data_Oasis_Up[1000 + (i - 1)].OasisLv;

                    max_level = Table.Data_Oasis_Up[idx].OasisLv;
                    break;
                }
            }
        }
        else if(index == (int)OasisTapIndex.Seed)//탐험
        {
            for (int i = 0; i < Table.Data_Seed_Up.Count; i++)
            {
                int idx = 1100 + i;
                if (!Table.Data_Seed_Up.ContainsKey(idx))
                    continue;
                if (level < Table.Data_Seed_Up[idx].SeedLv)
                {
                    if (i == 0)
                        min_level = 0;
                    else
                        min_level = Table.Data_Seed_Up[1100 + (i - 1)].SeedLv;

                    max_level = Table.Data_Seed_Up[idx].SeedLv;
                    break;
                }
            }
        }
        else//궁전
        {
            for (int i = 0; i < Table.Data_Quest_Up.Count; i++)
            {
                int idx = 2000 + i;
                if (!Table.Data_Quest_Up.ContainsKey(idx))
                    continue;
                if (level < Table.Data_Quest_Up[idx].QuestLv)
                {
                    if (i == 0)
                        min_level = 0;
                    else
                        min_level = Table.Data_Quest_Up[2000 + (i - 1)].QuestLv;

                    max_level = Table.Data_Quest_Up[idx].QuestLv;
                    break;
                }
            }
        }

        // If the level is past the last tier, no break happens and both bounds stay 0, so maxValue
        // becomes 0.
        Option_Slider.maxValue = max_level - min_level;
        Option_Slider.value = level - min_level;
    }

    /// <summary>
    /// Each detail handler plays the button sound and opens the shared Popup_DetailInfo, filling it
    /// with this row's index through a different setter.
    /// </summary>
    public void ClickSeedDetailInfo()
    {
        SoundManager.PlayEffect("button");
        DetailInfo panel = UIControlManager.Instance.ShowChild<DetailInfo>("Popup_DetailInfo", true);
        if (panel != null)
        {
            panel.SetSeedDetailInfo(g_ListIndex);
        }
    }
    public void ClickExploreDetailInfo()
    {
        SoundManager.PlayEffect("button");
        DetailInfo panel = UIControlManager.Instance.ShowChild<DetailInfo>("Popup_DetailInfo", true);
        if (panel != null)
        {
            panel.SetExploreDetailInfo(g_ListIndex);
        }
    }
    public void ClickQuestDetailInfo()
    {
        SoundManager.PlayEffect("button");
        DetailInfo panel = UIControlManager.Instance.ShowChild<DetailInfo>("Popup_DetailInfo", true);
        if (panel != null)
        {
            panel.SetQuestDetailInfo(g_ListIndex);
        }
    }
    public void ClickOasisDetailInfo()
    {
        SoundManager.PlayEffect("button");
        DetailInfo panel = UIControlManager.Instance.ShowChild<DetailInfo>("Popup_DetailInfo", true);
        if (panel != null)
        {
            panel.SetOasisDetailInfo(g_ListIndex);
        }
    }
    public override void SetData(int idx)
    {
        // Both SetData and UpdatePanelData rebuild the whole row; UpdateCost only recomputes the
        // price and button state.
        this.SetQuestData(idx);
    }

    public override void UpdateCost()
    {
        this.SetQuestCost(this.g_ListIndex);
    }
    public override void UpdatePanelData()
    {
        this.SetQuestData(g_ListIndex);
    }

    public void OnDisable()
    {
        // Resetting the baselines means that, after re-enabling, the first SetQuestData records
        // fresh values instead of showing a boost notice.
        old_QuestIncrease = -1;
        old_TimeReduce = -1;
        DeactivatePanel();
    }

}
