/*
 * Restores saved game state into GameScene.Instance and ActTutoMgr through ES2EX. Load passes each
 * private setter below to CheckNLoad or CheckNLoadList, so a setter runs only when its key exists.
 * Otherwise the current value stays. Load's order matters: the artifact total is written into
 * m_ArtifactData after that object loads, and the tutorial default reads m_Achievement after it
 * loads. Two pairs of keys act as primary and fallback. LoadBackup repeats the same loads with a
 * storage-location option appended to every path.
 */
using UnityEngine;

using System.Collections.Generic;


public static class LoadData
{
    #region Action

    /// <summary>
    /// Each setter receives the deserialized value and mostly just assigns it. The timer setters
    /// also clamp the remaining time afterwards.
    /// </summary>
    private static System.Action<LvSaveData> setLvSave = (LvSaveData value) =>
    {
        GameScene.Instance.m_LvSave = value;
    };

    private static System.Action<List<string>> setGroups = (List<string> value) =>
    {
        GameScene.Instance.listGroup = value;
    };

    private static System.Action<List<int>> setLands = (List<int> value) =>
    {
        GameScene.Instance.has_land = value;
    };

    private static System.Action<ArtifactData> setArtifactData = (ArtifactData value) =>
    {
        GameScene.Instance.m_ArtifactData = value;
    };

    private static System.Action<string> setArtifactTotal = (string value) =>
    {
        // The total is stored as a string and parsed into a BigInteger. m_ArtifactData must
        // already be set, which is why Load reads "ArtifactData" just before this key.
        GameScene.Instance.m_ArtifactData.ArtifactTotalHeartEffect = new ScottGarland.BigInteger(value);
    };

    private static System.Action<AchievementData> setAchievement = (AchievementData value) =>
    {
        GameScene.Instance.m_Achievement = value;
    };

    private static System.Action<AdTimeDate> setAdTimeDate = (AdTimeDate value) =>
    {
        GameScene.Instance.m_AdTimeDate = value;

        // Remaining seconds above 1.2 times the reset period are zeroed. Values between 1 and 1.2
        // times the period are capped at the period, and negatives become 0. With a 600-second
        // period: 800 becomes 0, 650 becomes 600, and -5 becomes 0.
        if (GameScene.Instance.AD_HEART_REMAIN_SEC > Public_Argument.GET.AD_HEART_RESET_S * 1.2f)
        {
            GameScene.Instance.AD_HEART_REMAIN_SEC = 0;
        }
        else if (GameScene.Instance.AD_HEART_REMAIN_SEC > Public_Argument.GET.AD_HEART_RESET_S)
        {
            GameScene.Instance.AD_HEART_REMAIN_SEC = Public_Argument.GET.AD_HEART_RESET_S;
        }
        else if (GameScene.Instance.AD_HEART_REMAIN_SEC < 0)
        {
            GameScene.Instance.AD_HEART_REMAIN_SEC = 0;
        }

        // The gem ad timer follows the same three-way rule as the heart timer, using its own reset
        // period.
        if (GameScene.Instance.AD_GEM_REMAIN_SEC > Public_Argument.GET.AD_GEM_RESET_S * 1.2f)
        {
            GameScene.Instance.AD_GEM_REMAIN_SEC = 0;
        }
        else if (GameScene.Instance.AD_GEM_REMAIN_SEC > Public_Argument.GET.AD_GEM_RESET_S)
        {
            GameScene.Instance.AD_GEM_REMAIN_SEC = Public_Argument.GET.AD_GEM_RESET_S;
        }
        else if (GameScene.Instance.AD_GEM_REMAIN_SEC < 0)
        {
            GameScene.Instance.AD_GEM_REMAIN_SEC = 0;
        }
    };

    private static System.Action<AdTime> setAdTime = (AdTime value) =>
    {
        GameScene.Instance.m_AdTime = value;
    };

    private static System.Action<string> setResetDate = (string value) =>
    {
        GameScene.Instance.SetResetTime(value);

        // After SetResetTime, the remaining seconds are kept within 0 to OASIS_RESET_S. Unlike the
        // ad timers, no value here is zeroed for being too large.
        if (GameScene.Instance.RESET_REMAIN_SEC > Public_Argument.GET.OASIS_RESET_S)
        {
            GameScene.Instance.RESET_REMAIN_SEC = Public_Argument.GET.OASIS_RESET_S;
        }
        else if (GameScene.Instance.RESET_REMAIN_SEC < 0)
        {
            GameScene.Instance.RESET_REMAIN_SEC = 0;
        }
    };

    private static System.Action<int> setResetTime = (int value) =>
    {
        GameScene.Instance.RESET_REMAIN_SEC = value;

    };

    private static System.Action<System.DateTime> setHeartBoost = (System.DateTime value) =>
    {
        GameScene.Instance.HEART_BOOST_END = value;

        // Remaining boost time is clamped to 0 to BOOSTER_HEART_S after the end time is assigned.
        if (GameScene.Instance.HEART_BOOST_REMAIN_SEC > Public_Argument.GET.BOOSTER_HEART_S)
        {
            GameScene.Instance.HEART_BOOST_REMAIN_SEC = Public_Argument.GET.BOOSTER_HEART_S;
        }
        else if (GameScene.Instance.HEART_BOOST_REMAIN_SEC < 0)
        {
            GameScene.Instance.HEART_BOOST_REMAIN_SEC = 0;
        }
    };

    private static System.Action<bool> setPkgBooster = (bool value) =>
    {
        GameScene.Instance.pkgBooster = value;
    };

    private static System.Action<bool> setBuyPiecePkg = (bool value) =>
    {
        GameScene.Instance.isBuyPiecePkg = value;
    };

    private static System.Action<bool> setBuyHeartPkg = (bool value) =>
    {
        GameScene.Instance.isBuyHeartPkg = value;
    };

    private static System.Action<bool> setBuyGemPkg = (bool value) =>
    {
        GameScene.Instance.isBuyGemPkg = value;
    };

    private static System.Action<bool> setBuyAdsOff = (bool value) =>
    {
        GameScene.Instance.isBuyAdsOff = value;
    };

    private static System.Action<int> setTutorial = (int value) =>
    {
        ActTutoMgr.GET.TUTORIAL_ID = value;
    };

    #endregion

    /// <summary>
    /// addOption is appended unchanged to every tag, so each key read here uses the same suffix.
    /// </summary>
    public static void Load(string addOption = "")
    {
        ES2EX.CheckNLoad<LvSaveData>(ES2EX.GetTag("LvSaveData", addOption), setLvSave);
        ES2EX.CheckNLoadList<string>(ES2EX.GetTag("Group", addOption), setGroups);
        ES2EX.CheckNLoadList<int>(ES2EX.GetTag("Lands", addOption), setLands);

        ES2EX.CheckNLoad<ArtifactData>(ES2EX.GetTag("ArtifactData", addOption), setArtifactData);
        ES2EX.CheckNLoad<string>(ES2EX.GetTag("ArtifactDataTotal", addOption), setArtifactTotal);

        ES2EX.CheckNLoad<AchievementData>(ES2EX.GetTag("Achievement", addOption), setAchievement);

        // The "AdTime" key is read only when "AdTimeDate" cannot be loaded. "ResetDate" and
        // "ResetTime" below follow the same primary-then-fallback rule.
        if (ES2EX.CheckNLoad<AdTimeDate>(ES2EX.GetTag("AdTimeDate", addOption), setAdTimeDate) == false)
        {
            ES2EX.CheckNLoad<AdTime>(ES2EX.GetTag("AdTime", addOption), setAdTime);
        }

        if (ES2EX.CheckNLoad<string>(ES2EX.GetTag("ResetDate", addOption), setResetDate) == false)
        {
            ES2EX.CheckNLoad<int>(ES2EX.GetTag("ResetTime", addOption), setResetTime);
        }

        ES2EX.CheckNLoad<System.DateTime>(ES2EX.GetTag("HeartBoost", addOption), setHeartBoost);

        ES2EX.CheckNLoad<bool>(ES2EX.GetTag("pkgBooster", addOption), setPkgBooster);
        ES2EX.CheckNLoad<bool>(ES2EX.GetTag("isBuyPiecePkg", addOption), setBuyPiecePkg);
        ES2EX.CheckNLoad<bool>(ES2EX.GetTag("isBuyHeartPkg", addOption), setBuyHeartPkg);
        ES2EX.CheckNLoad<bool>(ES2EX.GetTag("isBuyGemPkg", addOption), setBuyGemPkg);

        ES2EX.CheckNLoad<bool>(ES2EX.GetTag("isBuyAdsOff", addOption), setBuyAdsOff);
        
        // With no saved tutorial step, a player above level 1, or with any reset, gets -1.
        // Everyone else starts at 0. This reads m_Achievement, which Load set earlier when its key
        // existed.
        if (ES2EX.CheckNLoad<int>(ES2EX.GetTag("Tutorial", addOption), setTutorial) == false)
        {
            if (GameScene.Instance.OASIS_LV > 1 || GameScene.Instance.m_Achievement.ResetCount != 0)
            {
                ActTutoMgr.GET.TUTORIAL_ID = -1;
            }
            else
            {
                ActTutoMgr.GET.TUTORIAL_ID = 0;
            }
        }
    }

    public static void LoadBackup()
    {
        // Every tag becomes, for example, "SaveData?tag=Lands&savelocation=PlayerPrefs".
        Load("&savelocation=PlayerPrefs");
    }
}
