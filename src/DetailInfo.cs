/*
 * Detail window for quest, seed, explore and oasis entries. Each Set*DetailInfo fills the shared
 * header (name, info, dialog, icon), then fills one of three sub-panels and activates it. Quest,
 * seed and oasis go through CalcSlider, which finds the level bracket between upgrade thresholds
 * in the up-tables; SetBar then draws it as a progress bar. Quests also get a second bar counting
 * the quests that meet the current bonus level. OnDisable hides all three sub-panels, so each
 * opening shows only the one just filled.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using ScottGarland;

public class DetailInfo : WindowPanel {
    public GameObject Obj_Quest = null;
    public GameObject Obj_Seed = null;
    public GameObject Obj_Explore = null;

    public Image Img_Icon = null;
    public Text Txt_CommName = null;
    public Text Txt_CommInfo = null;
    public Text Txt_CommDialog = null;
    public Slider Slider_Up = null;
    public Slider Slider_Down = null;
    public Text Txt_QuestUp = null;
    public Text Txt_QuestDown = null;
    public Text Txt_QuestUpLevel = null;
    public Text Txt_QuestDownLevel = null;
    public Slider Seed_Slider = null;
    public Text Txt_SeedSkill = null;
    public Text Txt_SeedSkillLv = null;
    public Text Txt_SeedUp = null;
    public Text Txt_SeedDown = null;

    public Text Txt_ExploreUp = null;
    public Text Txt_ExploreDown = null;
    public GameObject[] obj_Star;

    private void OnDisable()
    {
        // Without this, a sub-panel from an earlier opening would stay visible next to the one
        // enabled next time.
        Obj_Seed.SetActive(false);
        Obj_Quest.SetActive(false);
        Obj_Explore.SetActive(false);
    }

    public void SetSeedDetailInfo(int num)
    {
        int level = GameScene.Instance.GetLevel(num);

        GameScene.Instance.SetText(Txt_CommName, 100070, level, new sConv(num));
        GameScene.Instance.SetText(Txt_CommInfo, 100003, Public_Argument.GET.GetBigIntStr(Heart.SeedValue));
        GameScene.Instance.SetText(Txt_CommDialog, Table.Data_Oasis_Tab[num].More_Info);
        Img_Icon.sprite = Resources.Load(Table.Data_Oasis_Tab[num].IconName, typeof(Sprite)) as Sprite;

        string num_seed = (Public_Argument.GET.SEED_RAND / 100).ToString();
        if(GameScene.Instance.m_ArtifactData.Artifact6Lv > 0)
        {
            // Once artifact 6 is owned, its effect plus one replaces the default seed text, with
            // two decimals and a percent sign; an effect of 1.5 shows as "2.50%".
            num_seed = string.Format("{0,2:N2}", GameScene.Instance.m_ArtifactData.Artifact6Effect + 1) + "%";
        }
        // Label texts are set before CalcSlider, because SetBar appends the threshold number to
        // them instead of replacing them.
        GameScene.Instance.SetText(Txt_SeedUp, 100004, num_seed);
        GameScene.Instance.SetText(Txt_SeedDown, 100005);

        GameScene.Instance.SetText(Txt_SeedSkill, 100006);

        CalcSlider(num);
        Obj_Seed.SetActive(true);
    }

    public void SetExploreDetailInfo(int num)
    {
        int level = GameScene.Instance.GetLevel(num);
        // Explore ids start at 300, so exploreIdx is the explore's zero-based position used by
        // GetExplorePer.
        int exploreIdx = num - (int)ExploreTabIndex.Explore1;
        int explorePer = 0;

        // The name line is cleared for explores; the level line goes into Txt_CommInfo instead.
        Util.SetText(Txt_CommName, string.Empty);
        GameScene.Instance.SetText(Txt_CommInfo, 100070, level, new sConv(num));
        GameScene.Instance.SetText(Txt_CommDialog, Table.Data_Explore[num].SubInfo);
        Img_Icon.sprite = Resources.Load(Table.Data_Explore[num].IconName, typeof(Sprite)) as Sprite;

        GameScene.Instance.SetText(Txt_ExploreUp, 100007, Public_Argument.GET.GetBigIntStr(CalcSystem.Instance.GetExploreGoal(num)));
        GameScene.Instance.SetText(Txt_ExploreDown, 100008, new sConv(Table.Data_Explore[num].Info));

        explorePer = CalcSystem.Instance.GetExplorePer(exploreIdx);
        // One star per full 20 percent: 65 gives 65 / 20 = 3, so stars 0 to 2 are lit. Any value
        // of 100 or more lights all five.
        for (int i = 0; i < 5; i++)
        {
            if(explorePer / 20 > i)
            {
                obj_Star[i].SetActive(true);
            }
            else
            {
                obj_Star[i].SetActive(false);
            }
        }

        Obj_Explore.SetActive(true);
    }

    public void SetQuestDetailInfo(int num)
    {
        int level = GameScene.Instance.GetLevel(num);

        GameScene.Instance.SetText(Txt_CommName, 100070, level, new sConv(num));
        GameScene.Instance.SetText(Txt_CommInfo, 100003, Public_Argument.GET.GetBigIntStr(GameScene.Instance.GetQuestHeartPerSec(num)));
        GameScene.Instance.SetText(Txt_CommDialog, Table.Data_Quest_Tab[num].More_Info);
        Img_Icon.sprite = Resources.Load(Table.Data_Quest_Tab[num].IconName, typeof(Sprite)) as Sprite;

        GameScene.Instance.SetText(Txt_QuestUp, 100006);
        GameScene.Instance.SetText(Txt_QuestDown, 100009);

        CalcSlider(num);
        Obj_Quest.SetActive(true);
    }

    public void SetOasisDetailInfo(int num)
    {
        int level = GameScene.Instance.GetLevel(num);

        GameScene.Instance.SetText(Txt_CommName, 100070, level, new sConv(num));
        GameScene.Instance.SetText(Txt_CommInfo, 100010, Public_Argument.GET.GetBigIntStr(Heart.TapHeart));
        GameScene.Instance.SetText(Txt_CommDialog, Table.Data_Oasis_Tab[num].More_Info);
        Img_Icon.sprite = Resources.Load(Table.Data_Oasis_Tab[num].IconName, typeof(Sprite)) as Sprite;

        GameScene.Instance.SetText(Txt_QuestUp, 100011);
        GameScene.Instance.SetText(Txt_QuestDown, 100012);

        CalcSlider(num);
        Obj_Quest.SetActive(true);
    }

    /// <summary>
    /// For the entry's current level, finds the thresholds just below and just above it and passes
    /// them to SetBar; a max of 0 marks the maxed state. Oasis gets two bars, seed one, and every
    /// other index is treated as a quest.
    /// </summary>
    private void CalcSlider(int index)
    {
        int min = 0;
        int max = 0;
        int value = GameScene.Instance.GetLevel(index);

        // Forward scan over keys 1000 + i: the first threshold above the level becomes max, and
        // the one before it becomes min. With thresholds 10, 25 and 50 and level 30, the scan
        // stops at 50 with min 25, so the bar reads 5 / 25. An earlier entry of Type 0 that the
        // level has reached stops the scan with max 0.
        if (index == (int)OasisTapIndex.Oasis)
        {
            for (int i = 0; i < Table.Data_Oasis_Up.Count; i++)
            {
                if (value < Table.Data_Oasis_Up[1000 + i].OasisLv)
                {
                    if (i == 0)
                    {
                        min = 0;
                    }
                    else
                    {
                        min = Table.Data_Oasis_Up[1000 + (i - 1)].OasisLv;
                    }

                    max = Table.Data_Oasis_Up[1000 + i].OasisLv;
                    break;
                }
                else if (Table.Data_Oasis_Up[1000 + i].Type == 0)
                {
                    max = 0;
                    break;
                }
            }

            SetBar(Slider_Up, Txt_QuestUp, Txt_QuestUpLevel, min, max, value);    //double 최대
            min = 0;
            max = 0;
            // Backward scan over Type 2 entries only, from the last index down to 1, so index 0 is
            // never checked. The scan keeps lowering max and stops at the first threshold at or
            // below the level, which becomes min. With Type 2 thresholds 20, 40 and 60 and level
            // 45, max becomes 60, then min becomes 40, so the bar reads 5 / 20. At or above the
            // highest one, max stays 0.
            for (int i = Table.Data_Oasis_Up.Count - 1; i > 0; i--)
            {
                if (Table.Data_Oasis_Up[1000 + i].Type == 2)
                {
                    if (value >= Table.Data_Oasis_Up[1000 + i].OasisLv)
                    {
                        min = Table.Data_Oasis_Up[1000 + i].OasisLv;
                        break;
                    }
                    else
                    {
                        max = Table.Data_Oasis_Up[1000 + i].OasisLv;
                    }
                }
            }

            SetBar(Slider_Down, Txt_QuestDown, Txt_QuestDownLevel, min, max, value);    //time 최대
        }
        else if (index == (int)OasisTapIndex.Seed)
        {
            // Same forward scan as the oasis upper bar, over keys 1100 + i, with no Type check.
            for (int i = 0; i < Table.Data_Seed_Up.Count; i++)
            {
                if (value < Table.Data_Seed_Up[1100 + i].SeedLv)
                {
                    if (i == 0)
                    {
                        min = 0;
                    }
                    else
                    {
                        min = Table.Data_Seed_Up[1100 + (i - 1)].SeedLv;
                    }

                    max = Table.Data_Seed_Up[1100 + i].SeedLv;
                    break;
                }
            }

            // At or above every seed threshold max stays 0, and the bar shows the maxed state.
            SetBar(Seed_Slider, Txt_SeedSkill, Txt_SeedSkillLv, min, max, value);
        }
        else
        {
            // Same forward scan over quest thresholds at keys 2000 + i.
            for (int i = 0; i < Table.Data_Quest_Up.Count; i++)
            {
                if (value < Table.Data_Quest_Up[2000 + i].QuestLv)
                {
                    if (i == 0)
                    {
                        min = 0;
                    }
                    else
                    {
                        min = Table.Data_Quest_Up[2000 + (i - 1)].QuestLv;
                    }

                    max = Table.Data_Quest_Up[2000 + i].QuestLv;
                    break;
                }
            }
            
            SetBar(Slider_Up, Txt_QuestUp, Txt_QuestUpLevel, min, max, value);

            // The second quest bar is a count out of 10, not a level bracket.
            int bonusCount = CalcBonusCount();

            Slider_Down.maxValue = 10;
            Slider_Down.value = bonusCount;
            Util.SetText(Txt_QuestDownLevel, bonusCount.ToString() + " / 10");
            // Appends the level that every quest must reach for the current bonus row, read from
            // Data_Quest_All at 2100 + QuestBonus. It relies on SetQuestDetailInfo having set the
            // label text first.
            Txt_QuestDown.text += Table.Data_Quest_All[2100 + GameScene.Instance.m_LvSave.QuestBonus].QuestAllLv.ToString();
        }
    }

    /// <summary>
    /// Fills one bar from min to max; a max of 0 means no threshold is left, and the bar shows the
    /// maxed state.
    /// </summary>
    private void SetBar(Slider slider, Text txt, Text txt_lv, int min, int max, int value)
    {
        if (max == 0)
        {
            slider.maxValue = 1;
            slider.value = 1;
            txt.text += EditText.Text(100224);
            GameScene.Instance.SetText(txt_lv, 100013);
        }
        else
        {
            // Shows progress inside the bracket: with min 25, max 50 and level 30, the slider runs
            // 0 to 25 at 5, the label reads "5 / 25" and the title gets "50" appended.
            slider.maxValue = max - min;
            slider.value = value - min;
            txt.text += max.ToString();
            Util.SetText(txt_lv, (value - min).ToString() + " / " + (max - min).ToString());
        }
    }

    private int CalcBonusCount()
    {
        // Copies the ten saved quest levels in order so they can be compared with one threshold in
        // a loop.
        int[] temp_array = new int[10];
        int num = 0;

        temp_array[0] = GameScene.Instance.m_LvSave.Quest1Lv;
        temp_array[1] = GameScene.Instance.m_LvSave.Quest2Lv;
        temp_array[2] = GameScene.Instance.m_LvSave.Quest3Lv;
        temp_array[3] = GameScene.Instance.m_LvSave.Quest4Lv;
        temp_array[4] = GameScene.Instance.m_LvSave.Quest5Lv;
        temp_array[5] = GameScene.Instance.m_LvSave.Quest6Lv;
        temp_array[6] = GameScene.Instance.m_LvSave.Quest7Lv;
        temp_array[7] = GameScene.Instance.m_LvSave.Quest8Lv;
        temp_array[8] = GameScene.Instance.m_LvSave.Quest9Lv;
        temp_array[9] = GameScene.Instance.m_LvSave.Quest10Lv;

        for (int i = 0; i < 10; i++)
        {
            // Every quest at or above the bonus row's QuestAllLv counts once, so the result is
            // from 0 to 10.
            if(temp_array[i] >= Table.Data_Quest_All[2100 + GameScene.Instance.m_LvSave.QuestBonus].QuestAllLv)
            {
                num += 1;
            }
        }

        return num;
    }
}
