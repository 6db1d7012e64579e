/*
 * Drives one exploration list entry. SetExploreData binds it to a table key, shows it locked or
 * unlocked by oasis level, fills the name, run time and icon, and wires the start and detail
 * buttons. CheckBtnInteractable picks the status text and button state from the shared ExpProgress
 * state. OnUpdate refreshes the stars and counts down the cooldown, calling CheckBtnInteractable
 * again when the cooldown ends. Subtracting ExploreTabIndex.Explore1 from the key gives the
 * zero-based slot that CalcSystem uses.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using ScottGarland;

//============ Define Class ===============

public class ExplorePanel : PanelCommon
{
    [SerializeField]
    public Text Nametxt;
    [SerializeField]
    public Image Icon;
    [SerializeField]
    public Text Timetxt;
    [SerializeField]
    public Text ExploerText;
    [SerializeField]
    public Text RequiredTxt;
    [SerializeField]
    public GameObject[] Star;
    [SerializeField]
    public Button DetailBtn;

    /// <summary>
    /// Star count currently shown. OnUpdate compares it with ExpProgress.STAR to skip redundant
    /// redraws.
    /// </summary>
    public int star;

    private ExploreData data;

    public void SetExploreData(int num)
    {
        g_ListIndex = num;

        if (!Table.Data_Explore.ContainsKey(g_ListIndex))
            return;

        // Level 0 means the exploration was never started. An unlocked entry is raised to level 1,
        // and the name shows level 1 either way.
        int level = GameScene.Instance.GetLevel(g_ListIndex);
        if (GameScene.Instance.OASIS_LV >= Table.Data_Explore[g_ListIndex].UnlockLv)
        {
            if (level == 0)
                GameScene.Instance.SetExploreLevel(g_ListIndex, 1);
            OnButtonInfo();
        }
        else
            OffButtonInfo(Table.Data_Explore[g_ListIndex].UnlockLv);

        if (level == 0)
            level = 1;
        GameScene.Instance.SetText(Nametxt, 100070, new object[] { level, new sConv(g_ListIndex)});
        GameScene.Instance.SetText(Timetxt, 100071, new object[] { Table.Data_Explore[g_ListIndex].RunTime});

        if (Icon != null)
        {
            Icon.sprite = (Sprite)Resources.Load(Table.Data_Explore[g_ListIndex].IconName, typeof(Sprite));
        }

        if (Btn != null)
        {
            Btn.onClick.RemoveAllListeners();
            Btn.onClick.AddListener(() =>
            {
                ClickeventExplore();
            });
        }

        if (DetailBtn != null)
        {
            DetailBtn.onClick.RemoveAllListeners();
            DetailBtn.onClick.AddListener(() =>
            {
                ClickExploreDetailInfo();
            });
        }

        // Cached save entry for this slot, whose CoolTime OnUpdate counts down.
        data = CalcSystem.Instance.GetExploreData(g_ListIndex - (int)ExploreTabIndex.Explore1);

        CheckBtnInteractable();
    }

    public void SetStar(int cnt)
    {
        // Activates the first cnt of five stars; for example, cnt 3 activates stars 0 to 2. Star
        // must hold at least five objects.
        for (int i = 0; i < 5; i++)
        {
            Star[i].SetActive(cnt > i);
        }

        star = cnt;
    }

    /// <summary>
    /// If the slot's exploration can be rewarded, this opens the reward. Otherwise it asks to start
    /// this exploration. In both cases the new-point marker is cleared first.
    /// </summary>
    public void ClickeventExplore()
    {
        int zeroIndex = g_ListIndex - (int)ExploreTabIndex.Explore1;
        // Bails out if the save slot lies past the save array's end.
        if (CalcSystem.Instance.m_ExploreSave.Length <= zeroIndex)
            return;

        PlayBtnAni("Click");
        SoundManager.PlayEffect("adventure_start");

        UpdatePoint.SetPointNone(MenuIndex.Explore, g_ListIndex);

        if (CalcSystem.Instance.IsRewardAble(zeroIndex))
        {
            UIControlManager.Instance.RewardExploer(zeroIndex);
            return;
        }
        UIControlManager.Instance.StartExploer(g_ListIndex);
    }

    public override void CheckBtnInteractable()
    {
        bool bLocked = Table.Data_Explore[g_ListIndex].UnlockLv > GameScene.Instance.OASIS_LV;

        if (Disable != null)
        {
            Disable.SetActive(bLocked);
        }

        // A locked entry disables the button, blanks the status, shows no stars and skips the
        // progress and cooldown update.
        if (bLocked)
        {
            if (Btn != null)
                Btn.interactable = false;
            Util.SetText(ExploerText, string.Empty);
            SetStar(0);
            UpdateNewPoint(MenuIndex.Explore);
            return;
        }

        int textInfoIndex = 0;

        // With no exploration running, the status is 100076. When this entry's exploration is
        // running and collectable, it is 100078. Any other running case gives 100077 and turns the
        // button off.
        if (ExpProgress.HAS_DATA)
        {
            if (ExpProgress.INDEX == g_ListIndex && CalcSystem.Instance.IsRewardAble(g_ListIndex - (int)ExploreTabIndex.Explore1))
            {
                textInfoIndex = 100078;
            }
            else
            {
                textInfoIndex = 100077;
            }
        }
        else
        {
            textInfoIndex = 100076;
        }

        GameScene.Instance.SetText(ExploerText, textInfoIndex);

        if (Btn != null)
            Btn.interactable = textInfoIndex != 100077;

        // Integer division by 20 turns the value into whole stars; for example, 75 gives 3 and 100
        // gives 5.
        SetStar(CalcSystem.Instance.GetExplorePer(g_ListIndex - (int)ExploreTabIndex.Explore1) / 20);

        OnUpdate();

        UpdateNewPoint(MenuIndex.Explore);
    }

    void OnButtonInfo()
    {
        if (ExploerText != null)
            ExploerText.gameObject.SetActive(true);
    }

    void OffButtonInfo(int lv)
    {
        if (ExploerText != null)
        {
            ExploerText.gameObject.SetActive(false);
        }

        if (RequiredTxt != null)
        {
            // Unlock levels of 999 or above use a separate message that shows no level.
            if (lv < 999)
                GameScene.Instance.SetText(RequiredTxt, 100072, new object[] { lv });
            else
                GameScene.Instance.SetText(RequiredTxt, 100223);
        }
    }

    public void ClickExploreDetailInfo()
    {
        SoundManager.PlayEffect("button");

        var detailInfo = UIControlManager.Instance.ShowChild<DetailInfo>("Popup_DetailInfo");
        if (detailInfo != null)
            detailInfo.SetExploreDetailInfo(g_ListIndex);
    }

    public override void SetData(int idx)
    {
        SetExploreData(idx);
    }

    public override void UpdatePanelData()
    {
        SetExploreData(g_ListIndex);
    }

    public override void OnUpdate()
    {
        // Only the entry whose index matches the running exploration follows its live star count.
        if (ExpProgress.INDEX == g_ListIndex && ExpProgress.STAR != star)
        {
            SetStar(ExpProgress.STAR);
        }

        // DateTime.MinValue marks no cooldown. Once client time reaches CoolTime, the display
        // shows 00:00 and the mark is reset before CheckBtnInteractable runs. That method calls
        // OnUpdate again, and the reset keeps this branch from repeating.
        if (data != null && data.CoolTime != DateTime.MinValue && ExploerText != null)
        {
            DateTime now = CWebManager.Instance.CLIENT_T;
            if (data.CoolTime <= now)
            {
                Util.SetText(ExploerText, "00:00");
                data.CoolTime = DateTime.MinValue;
                CheckBtnInteractable();
            }
            else
            {
                // Shows the remaining time as minutes and seconds; for example, 95 s left shows
                // 01:35.
                Util.SetText(ExploerText, Util.GetTimeString(data.CoolTime - now, "mmss"));
                if (Btn != null)
                    Btn.interactable = false;
            }
        }
    }
}
