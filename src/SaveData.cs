/*
 * Writes the game's current state, read from GameScene.Instance, CalcSystem.Instance,
 * ActTutoMgr.GET and Heart, into ES2, each part under one or more keys. Save runs every part with
 * the same saveOp, which each part combines into the tag it builds through ES2EX.GetTag, and
 * SaveBackup runs the whole set with BACKUP_TAG. The key names match those EX2ServerData reads
 * when it builds its XML, so renaming one here drops that value from the export. Each part can
 * also be called on its own to store just that piece.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ScottGarland;
using XMLExtension;

public static class SaveData
{
    /// <summary>
    /// SaveBackup passes this as saveOp, so every tag in the backup run is built with this option
    /// text.
    /// </summary>
    public const string BACKUP_TAG = "&savelocation=PlayerPrefs";
    /// <summary>
    /// No part reads what another writes, so the call order only decides which write happens first.
    /// With the default empty saveOp, each part uses its plain tag.
    /// </summary>
    public static void Save(string saveOp = "")
    {
        // Save Level Data
        saveLevelData(saveOp);

        //Save Artifact Data
        saveArtifact(saveOp);

        //Save Achivement Data
        saveAchivement(saveOp);

        //Save Option
        saveOption(saveOp);

        //Save BGM
        saveBG(saveOp);
        saveCoolTimes(saveOp);
        saveQuestData(saveOp);
        saveExploreData(saveOp);
        saveHeartData(saveOp);
        saveResetData(saveOp);
        saveTutorialData(saveOp);
        saveGroups(saveOp);
        saveLands(saveOp);
    }

    public static void saveLevelData(string saveOp = "")
    {
        ES2.Save<LvSaveData>(GameScene.Instance.m_LvSave, ES2EX.GetTag("LvSaveData", saveOp));
    }

    public static void saveAchivement(string saveOp = "")
    {
        ES2.Save<AchievementData>(GameScene.Instance.m_Achievement, ES2EX.GetTag("Achievement", saveOp));
    }

    public static void saveCoolTimes(string saveOp = "")
    {
        ES2.Save<AdTimeDate>(GameScene.Instance.m_AdTimeDate, ES2EX.GetTag("AdTimeDate", saveOp));
        // The reset time is stored as the string GetResetTimeStr returns, which matches the string
        // element GetStringSave writes for ResetDate.
        ES2.Save<string>(GameScene.Instance.GetResetTimeStr(), ES2EX.GetTag("ResetDate", saveOp));
        ES2.Save<System.DateTime>(GameScene.Instance.HEART_BOOST_END, ES2EX.GetTag("HeartBoost", saveOp));
    }

    public static void saveOption(string saveOp = "")
    {
        ES2.Save<OptionDataEX>(GameScene.Instance.m_Option, ES2EX.GetTag("OptionDataEx", saveOp));
    }

    public static void saveBG(string saveOp = "")
    {
        ES2.Save<int>(GameScene.Instance.BG_MUSIC, ES2EX.GetTag("BgNum", saveOp));
    }

    public static void saveArtifact(string saveOp = "")
    {
        ES2.Save<ArtifactData>(GameScene.Instance.m_ArtifactData, ES2EX.GetTag("ArtifactData", saveOp));
        // The total is also stored alone as text, so the XML export carries it as a plain string
        // value beside the full ArtifactData record.
        ES2.Save<string>(GameScene.Instance.m_ArtifactData.ArtifactTotalHeartEffect.ToString(), ES2EX.GetTag("ArtifactDataTotal", saveOp));
    }

    public static void saveGroups(string saveOp = "")
    {
        ES2.Save<string>(GameScene.Instance.listGroup, ES2EX.GetTag("Group", saveOp));
    }

    public static void saveLands(string saveOp = "")
    {
        ES2.Save<int>(GameScene.Instance.has_land, ES2EX.GetTag("Lands", saveOp));
    }
    public static void saveTutorialData(string saveOp = "")
    {
        // The tutorial progress is stored as a plain int under Tutorial.
        ES2.Save<int>(ActTutoMgr.GET.TUTORIAL_ID, ES2EX.GetTag("Tutorial", saveOp));
    }
    public static void saveQuestData(string saveOp = "")
    {
        // m_QuestSave is copied into a new List, and that list is passed to ES2.Save.
        ES2.Save<QuestSaveDataEx>(new List<QuestSaveDataEx>(GameScene.Instance.m_QuestSave), ES2EX.GetTag("QuestSaveDataEX", saveOp));
    }
    public static void saveResetData(string saveOp = "")
    {
        ES2.Save<ResetData>(GameScene.Instance.m_resetData, ES2EX.GetTag("ResetData", saveOp));
    }
    /// <summary>
    /// Turns each CalcSystem explore entry into an ExploreDataEx. Goal, Exvalue and PreValue become
    /// text through ToString, and the two times are copied as they are. The list keeps the array
    /// order, and an empty array saves an empty list.
    /// </summary>
    public static void saveExploreData(string saveOp = "")
    {
        List<ExploreDataEx> data = new List<ExploreDataEx>();
        for (int idx = 0, max = CalcSystem.Instance.m_ExploreSave.Length; idx < max; ++idx)
        {
            ExploreDataEx datEx = new ExploreDataEx();
            datEx.Goal = CalcSystem.Instance.m_ExploreSave[idx].Goal.ToString();
            datEx.Exvalue = CalcSystem.Instance.m_ExploreSave[idx].Exvalue.ToString();
            datEx.PreValue = CalcSystem.Instance.m_ExploreSave[idx].PreValue.ToString();
            datEx.CoolTime = CalcSystem.Instance.m_ExploreSave[idx].CoolTime;
            datEx.ProgressTime = CalcSystem.Instance.m_ExploreSave[idx].ProgressTime;
            data.Add(datEx);
        }
        ES2.Save<ExploreDataEx>(data, ES2EX.GetTag("ExploreData3", saveOp));
    }
    public static void saveHeartData(string saveOp = "")
    {
        // The BigInteger statics are stored as their ToString text, so for example a saveHeart of
        // 1500 becomes "1500". Heart.SeedValue goes into the field spelled SeedVelue, and
        // saveSeedCnt stays an int.
        HeartEx heartEx = new HeartEx();
        heartEx.saveGems = Heart.saveGems.ToString();
        heartEx.saveHeart = Heart.saveHeart.ToString();
        heartEx.savePiece = Heart.savePiece.ToString();
        heartEx.TapHeart = Heart.TapHeart.ToString();
        heartEx.SeedVelue = Heart.SeedValue.ToString();
        heartEx.saveSeedCnt = Heart.saveSeedCnt;
        
        ES2.Save<HeartEx>(heartEx, ES2EX.GetTag("HeartData" + saveOp));
    }

    public static void SaveBackup()
    {
        Save(BACKUP_TAG);
    }
}
