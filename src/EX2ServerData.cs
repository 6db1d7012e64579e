/*
 * Converts the game's locally saved values to and from one XML string, so a save can be sent away
 * and restored from that text. GetStringSave reads each key through ES2 and writes it under a
 * SaveData root. Single values become elements with type and value attributes; record and list
 * saves become parent elements whose children each hold one field. GetStringLoad walks the same
 * layout back, rebuilds each record and calls ES2.Save for it, and hands every other element to
 * SetValueSaved, which picks the parse from the type attribute. The names and type strings written
 * on one side are exactly what the other side switches on, so a key added to one method has to be
 * added to the other.
 */
using System;
using System.Xml;
using UnityEngine;
using System.IO;
using System.Collections.Generic;
using XMLExtension;
using System.Xml.Linq;
using ScottGarland;


/// <summary>
/// Keeps no state: each call builds a fresh document, and nothing carries over between a save and a
/// load.
/// </summary>
public static class EX2ServerData
{
    /// <summary>
    /// Returns the whole save as XML text. Keys missing from ES2 are left out: record blocks are
    /// each guarded by ES2.Exists, and SetElem appends only if ES2EX.CheckNLoad calls its callback.
    /// </summary>
    public static string GetStringSave()
    {
        // Stays empty unless the writer block below runs to the end.
        string str = string.Empty;

        XmlDocument doc = new XmlDocument();

        // The declaration stays the first node because root is attached only after all of its
        // children are built.
        XmlDeclaration decl = doc.CreateXmlDeclaration("1.0", "UTF-8", "yes");
        doc.AppendChild(decl);

        XmlElement root = doc.CreateElement("SaveData");

        // Each key is both the ES2 key and the element name, and T fixes the type attribute; for
        // example SetElem<int> on "BgNum" writes a BgNum element with type "System.Int32" and the
        // number as its value.
        SetElem<bool>(doc, root, "isBuyPiecePkg");
        SetElem<bool>(doc, root, "isBuyHeartPkg");
        SetElem<bool>(doc, root, "isBuyGemPkg");
        SetElem<bool>(doc, root, "isBuyAdsOff");
        SetElem<bool>(doc, root, "pkgBooster");
        SetElem<int>(doc, root, "Tutorial");
        SetElem<int>(doc, root, "BgNum");
        SetElem<int>(doc, root, "ResetTime");
        SetElem<int>(doc, root, "SeedGain");
        SetElem<int>(doc, root, "loginDate");
        SetElem<int>(doc, root, "sel_land");
        SetElem<string>(doc, root, "Day");
        SetElem<string>(doc, root, "Weather");
        SetElem<string>(doc, root, "ResetDate");
        SetElem<string>(doc, root, "saveScene");
        SetElem<string>(doc, root, "ArtifactDataTotal");

        // Three string keys per OasisTapIndex member, named from the member name plus a suffix:
        // for a member named X they are XTime2, Xuse2 and Xupdate2. The foreach unboxes each enum
        // value straight to int, which works only while the enum's underlying type is int.
        foreach (int idx in Enum.GetValues(typeof(OasisTapIndex)))
        {
            SetElem<string>(doc, root, ((OasisTapIndex)idx).ToString() + "Time2");
            SetElem<string>(doc, root, ((OasisTapIndex)idx).ToString() + "use2");
            SetElem<string>(doc, root, ((OasisTapIndex)idx).ToString() + "update2");
        }

        // DateTime values go out as ToString text and come back through DateTime.Parse in
        // SetValueSaved.
        SetElem<System.DateTime>(doc, root, "saveTime");
        SetElem<System.DateTime>(doc, root, "SeedUpdate");
        SetElem<System.DateTime>(doc, root, "SeedEnd");
        SetElem<System.DateTime>(doc, root, "HeartBoost");

        // Record blocks load the whole object and write each field as a child element through
        // SetAppend, using the ES2 key as the parent name. That name must match a case label in
        // GetStringLoad, or on load the block would reach SetValueSaved, which expects type and
        // value attributes on the element itself.
        if (ES2.Exists(ES2EX.GetTag("ResetData")))
        {
            ResetData resetData = ES2.Load<ResetData>(ES2EX.GetTag("ResetData"));
            XmlElement resetElm = doc.CreateElement("ResetData");
            // The value is already text here. T only sets the type attribute, and GetStringLoad
            // never reads that attribute on children because each case knows its own field types.
            SetAppend<int>(doc, resetElm, "reset_count", resetData.reset_count.ToString());
            SetAppend<int>(doc, resetElm, "free_count", resetData.free_count.ToString());
            SetAppend<int>(doc, resetElm, "gem_count", resetData.gem_count.ToString());
            root.AppendChild(resetElm);
        }

        if (ES2.Exists(ES2EX.GetTag("HeartData")))
        {
            HeartEx heartData = ES2.Load<HeartEx>(ES2EX.GetTag("HeartData"));

            XmlElement heartElm = doc.CreateElement("HeartData");
            // HeartEx fields are already strings, the BigInteger text built in
            // SaveData.saveHeartData, so they are written as they are.
            SetAppend<string>(doc, heartElm, "saveGems", heartData.saveGems);
            SetAppend<string>(doc, heartElm, "saveHeart", heartData.saveHeart);
            SetAppend<string>(doc, heartElm, "savePiece", heartData.savePiece);
            SetAppend<string>(doc, heartElm, "TapHeart", heartData.TapHeart);
            SetAppend<string>(doc, heartElm, "SeedVelue", heartData.SeedVelue);
            SetAppend<int>(doc, heartElm, "saveSeedCnt", heartData.saveSeedCnt.ToString());
            root.AppendChild(heartElm);
        }

        if (ES2.Exists(ES2EX.GetTag("AdTime")))
        {
            AdTime adTime = ES2.Load<AdTime>(ES2EX.GetTag("AdTime"));

            XmlElement adTimeElm = doc.CreateElement("AdTime");
            SetAppend<int>(doc, adTimeElm, "Heart", adTime.Heart.ToString());
            SetAppend<int>(doc, adTimeElm, "Gem", adTime.Gem.ToString());
            root.AppendChild(adTimeElm);
        }

        if (ES2.Exists(ES2EX.GetTag("AdTimeDate")))
        {
            AdTimeDate adTime = ES2.Load<AdTimeDate>(ES2EX.GetTag("AdTimeDate"));

            XmlElement adTimeElm = doc.CreateElement("AdTimeDate");
            SetAppend<DateTime>(doc, adTimeElm, "Heart", adTime.Heart.ToString());
            SetAppend<DateTime>(doc, adTimeElm, "Gem", adTime.Gem.ToString());
            root.AppendChild(adTimeElm);
        }

        if (ES2.Exists(ES2EX.GetTag("OptionDataEx")))
        {
            // OptionDataEx adds IsPushOn to the three flags of OptionData. The two are separate
            // keys, and each block is written whenever its key exists.
            OptionDataEX optionData = ES2.Load<OptionDataEX>(ES2EX.GetTag("OptionDataEx"));

            XmlElement optionElm = doc.CreateElement("OptionDataEx");
            SetAppend<bool>(doc, optionElm, "IsBgOn", optionData.IsBgOn.ToString());
            SetAppend<bool>(doc, optionElm, "IsEffectOn", optionData.IsEffectOn.ToString());
            SetAppend<bool>(doc, optionElm, "IsShadowOn", optionData.IsShadowOn.ToString());
            SetAppend<bool>(doc, optionElm, "IsPushOn", optionData.IsPushOn.ToString());
            root.AppendChild(optionElm);
        }

        if (ES2.Exists(ES2EX.GetTag("Achievement")))
        {
            AchievementData achievementData = ES2.Load<AchievementData>(ES2EX.GetTag("Achievement"));

            XmlElement elmAchievementData = doc.CreateElement("Achievement");
            SetAppend<int>(doc, elmAchievementData, "TapCount", achievementData.TapCount.ToString());
            SetAppend<int>(doc, elmAchievementData, "ResetCount", achievementData.ResetCount.ToString());
            SetAppend<int>(doc, elmAchievementData, "UsingSeedCount", achievementData.UsingSeedCount.ToString());
            SetAppend<int>(doc, elmAchievementData, "TotalSeedCount", achievementData.TotalSeedCount.ToString());
            SetAppend<int>(doc, elmAchievementData, "ExploreCount", achievementData.ExploreCount.ToString());
            SetAppend<int>(doc, elmAchievementData, "ArtifactCount", achievementData.ArtifactCount.ToString());
            SetAppend<int>(doc, elmAchievementData, "PlayNoteCount", achievementData.PlayNoteCount.ToString());
            SetAppend<int>(doc, elmAchievementData, "TapDialogCount", achievementData.TapDialogCount.ToString());
            SetAppend<int>(doc, elmAchievementData, "GetBonusCount", achievementData.GetBonusCount.ToString());

            root.AppendChild(elmAchievementData);
        }

        if (ES2.Exists(ES2EX.GetTag("ArtifactData")))
        {
            ArtifactData artifactData = ES2.Load<ArtifactData>(ES2EX.GetTag("ArtifactData"));

            XmlElement elmArtifactData = doc.CreateElement("ArtifactData");
            // Artifacts are numbered 1 to 20 with three children each; for idx 3 these are
            // Artifact3Lv, Artifact3Effect and Artifact3EffectHeart. The loader loops over the
            // same range and reads every name, so the count has to change in both places together.
            for (int idx = 1; idx < 21; ++idx)
            {
                SetAppend<int>(doc, elmArtifactData, "Artifact" + idx + "Lv", artifactData.GetArtifactLv(idx).ToString());
                SetAppend<float>(doc, elmArtifactData, "Artifact" + idx + "Effect", artifactData.GetArtifactEffect(idx).ToString());
                SetAppend<BigInteger>(doc, elmArtifactData, "Artifact" + idx + "EffectHeart", artifactData.GetArtifactEffectHeart(idx).ToString());
            }
            // The total is written once, after the per-artifact loop.
            SetAppend<BigInteger>(doc, elmArtifactData, "ArtifactTotalHeartEffect", artifactData.ArtifactTotalHeartEffect.ToString());
            root.AppendChild(elmArtifactData);
        }

        if (ES2.Exists(ES2EX.GetTag("LvSaveData")))
        {
            LvSaveData lvSaveData = ES2.Load<LvSaveData>(ES2EX.GetTag("LvSaveData"));

            XmlElement elmLvSaveData = doc.CreateElement("LvSaveData");
            SetAppend<int>(doc, elmLvSaveData, "OasisLv", lvSaveData.OasisLv.ToString());
            SetAppend<int>(doc, elmLvSaveData, "BeforeOasisLv", lvSaveData.BeforeOasisLv.ToString());
            SetAppend<int>(doc, elmLvSaveData, "SeedLv", lvSaveData.SeedLv.ToString());
            SetAppend<int>(doc, elmLvSaveData, "CloudLv", lvSaveData.CloudLv.ToString());
            SetAppend<int>(doc, elmLvSaveData, "WaterholeLv", lvSaveData.WaterholeLv.ToString());
            SetAppend<int>(doc, elmLvSaveData, "RainLv", lvSaveData.RainLv.ToString());
            SetAppend<int>(doc, elmLvSaveData, "WindLv", lvSaveData.WindLv.ToString());
            SetAppend<int>(doc, elmLvSaveData, "GoddessLv", lvSaveData.GoddessLv.ToString());
            SetAppend<int>(doc, elmLvSaveData, "SpringLv", lvSaveData.SpringLv.ToString());
            SetAppend<int>(doc, elmLvSaveData, "FlowerLv", lvSaveData.FlowerLv.ToString());
            SetAppend<int>(doc, elmLvSaveData, "MirageLv", lvSaveData.MirageLv.ToString());
            SetAppend<int>(doc, elmLvSaveData, "QuestBonus", lvSaveData.QuestBonus.ToString());
            SetAppend<int>(doc, elmLvSaveData, "Explore1Lv", lvSaveData.Explore1Lv.ToString());
            SetAppend<int>(doc, elmLvSaveData, "Explore2Lv", lvSaveData.Explore2Lv.ToString());
            SetAppend<int>(doc, elmLvSaveData, "Explore3Lv", lvSaveData.Explore3Lv.ToString());
            SetAppend<int>(doc, elmLvSaveData, "Explore4Lv", lvSaveData.Explore4Lv.ToString());

            // Quests 1 to 10, two children each, from Quest1Lv and Quest1Auto up to Quest10Lv and
            // Quest10Auto; GetStringLoad expects all twenty.
            for (int idx = 1; idx < 11; ++idx)
            {
                SetAppend<int>(doc, elmLvSaveData, "Quest" + idx + "Lv", lvSaveData.GetQuestLv(idx).ToString());
                SetAppend<bool>(doc, elmLvSaveData, "Quest" + idx + "Auto", lvSaveData.GetQuestAuto(idx).ToString());
            }
            root.AppendChild(elmLvSaveData);
        }

        if (ES2.Exists(ES2EX.GetTag("OptionData")))
        {
            OptionData optionData = ES2.Load<OptionData>(ES2EX.GetTag("OptionData"));

            XmlElement optionElm = doc.CreateElement("OptionData");
            SetAppend<bool>(doc, optionElm, "IsBgOn", optionData.IsBgOn.ToString());
            SetAppend<bool>(doc, optionElm, "IsEffectOn", optionData.IsEffectOn.ToString());
            SetAppend<bool>(doc, optionElm, "IsShadowOn", optionData.IsShadowOn.ToString());
            root.AppendChild(optionElm);
        }

        // Each list item becomes a child named "list" with the item in its value attribute, in
        // list order. An empty list leaves an empty parent, which loads back as an empty list.
        if (ES2.Exists(ES2EX.GetTag("Lands")))
        {
            List<int> lands = ES2.LoadList<int>(ES2EX.GetTag("Lands"));

            XmlElement elmList = doc.CreateElement("Lands");
            for (int idx = 0; idx < lands.Count; ++idx)
            {
                SetAppend<int>(doc, elmList, "list", lands[idx].ToString());
            }
            root.AppendChild(elmList);
        }

        if (ES2.Exists(ES2EX.GetTag("Group")))
        {
            List<string> group = ES2.LoadList<string>(ES2EX.GetTag("Group"));

            XmlElement elmList = doc.CreateElement("Group");
            for (int idx = 0; idx < group.Count; ++idx)
            {
                SetAppend<string>(doc, elmList, "list", group[idx]);
            }
            root.AppendChild(elmList);
        }

        // A list of records: each item is a "list" element whose own children hold the fields, so
        // there is one more level than in the Lands and Group blocks.
        if (ES2.Exists(ES2EX.GetTag("ExploreData3")))
        {
            List<ExploreDataEx> exploreData = ES2.LoadList<ExploreDataEx>(ES2EX.GetTag("ExploreData3"));

            XmlElement elmList = doc.CreateElement("ExploreData3");
            for (int idx = 0; idx < exploreData.Count; ++idx)
            {
                XmlElement elm = doc.CreateElement("list");
                SetAppend<string>(doc, elm, "Goal", exploreData[idx].Goal);
                SetAppend<string>(doc, elm, "Exvalue", exploreData[idx].Exvalue);
                SetAppend<string>(doc, elm, "PreValue", exploreData[idx].PreValue);
                SetAppend<System.DateTime>(doc, elm, "ProgressTime", exploreData[idx].ProgressTime.ToString());
                SetAppend<System.DateTime>(doc, elm, "CoolTime", exploreData[idx].CoolTime.ToString());
                elmList.AppendChild(elm);
            }
            root.AppendChild(elmList);
        }

        if (ES2.Exists(ES2EX.GetTag("QuestSaveDataEX")))
        {
            // Each list item becomes its own "list" element with named children.
            List<QuestSaveDataEx> questSaveData = ES2.LoadList<QuestSaveDataEx>(ES2EX.GetTag("QuestSaveDataEX"));

            XmlElement elmList = doc.CreateElement("QuestSaveDataEX");
            for (int idx = 0; idx < questSaveData.Count; ++idx)
            {
                XmlElement elm = doc.CreateElement("list");
                SetAppend<System.DateTime>(doc, elm, "EndTime", questSaveData[idx].EndTime.ToString());
                SetAppend<bool>(doc, elm, "InComplete", questSaveData[idx].InComplete.ToString());
                SetAppend<float>(doc, elm, "Tick", questSaveData[idx].Tick.ToString());
                elmList.AppendChild(elm);
            }
            root.AppendChild(elmList);
        }

        // QuestSaveData and QuestSaveDataEX are separate keys with different fields, Timer in one
        // and EndTime in the other, and both are sent when both exist.
        if (ES2.Exists(ES2EX.GetTag("QuestSaveData")))
        {
            List<QuestSaveData> questSaveData = ES2.LoadList<QuestSaveData>(ES2EX.GetTag("QuestSaveData"));

            XmlElement elmList = doc.CreateElement("QuestSaveData");
            for (int idx = 0; idx < questSaveData.Count; ++idx)
            {
                XmlElement elm = doc.CreateElement("list");
                SetAppend<float>(doc, elm, "Timer", questSaveData[idx].Timer.ToString());
                SetAppend<bool>(doc, elm, "InComplete", questSaveData[idx].InComplete.ToString());
                SetAppend<float>(doc, elm, "Tick", questSaveData[idx].Tick.ToString());
                elmList.AppendChild(elm);
            }
            root.AppendChild(elmList);
        }


        // Append Element
        doc.AppendChild(root);
        // Build Str
        using (StringWriter sw = new StringWriter())
        {
            using (XmlWriter xw = XmlWriter.Create(sw))
            {
                doc.WriteTo(xw);
                // XmlWriter buffers its output, and the text is taken before xw is disposed, so
                // without this flush the end of the document could be missing from the
                // StringBuilder.
                xw.Flush();
                str = sw.GetStringBuilder().ToString();
            }
        }
        return str;
    }

    /// <summary>
    /// Builds the element inside a callback given to ES2EX.CheckNLoad, so whether and when it is
    /// appended depends on that call. typeof(T).ToString() gives full names such as
    /// "System.Boolean", the exact strings SetValueSaved switches on, and a bool value is written
    /// as "True" or "False", which bool.Parse accepts.
    /// </summary>
    static void SetElem<T>(XmlDocument xml, XmlElement parent, string key)
    {
        System.Action<T> func = (value) =>
        {
            XmlElement elm = xml.CreateElement(key);
            elm.SetAttribute("type", typeof(T).ToString());
            elm.SetAttribute("value", value.ToString());
            parent.AppendChild(elm);
        };
        ES2EX.CheckNLoad<T>(ES2EX.GetTag(key), func);
    }

    /// <summary>
    /// Same element shape as SetElem, but the caller passes the value already as text. T only names
    /// the type attribute, so the text should be what that type's parser can read back. A null
    /// value makes the ToString call throw.
    /// </summary>
    static void SetAppend<T>(XmlDocument xml, XmlElement parent, string key, string value)
    {
        XmlElement elm = xml.CreateElement(key);
        elm.SetAttribute("type", typeof(T).ToString());
        elm.SetAttribute("value", value.ToString());
        parent.AppendChild(elm);
    }

    /// <summary>
    /// Restores a save from text made by GetStringSave, writing each part back into ES2 as it is
    /// read. It returns false only for null or empty input. Other bad input throws: malformed XML
    /// in LoadXml, a missing SaveData root, a missing child in GetValue, or a failed Parse.
    /// Elements handled before the throw stay saved.
    /// </summary>
    public static bool GetStringLoad(string data)
    {
        if (string.IsNullOrEmpty(data))
            return false;

        XmlDocument doc = new XmlDocument();
        // With no resolver, the parser does not fetch external DTDs or entities named in the input
        // text.
        doc.XmlResolver = null;
        doc.LoadXml(data);
        // The DOM is copied into an XDocument so that elements and attributes can be walked with
        // LINQ to XML.
        XDocument linqDoc = XDocument.Load(new XmlNodeReader(doc));

        var root = linqDoc.Element("SaveData");
        var elms = root.Elements();

        foreach (var elm in elms)
        {
            // Record and list blocks each have their own case, and every other top-level name is
            // taken as a single value. A plain key therefore must never share a name with one of
            // these labels.
            switch (elm.Name.ToString())
            {
                case ("ResetData"):
                    // Each record is built new from its children and saved under the same key
                    // GetStringSave read it from, replacing what ES2 held there.
                    ResetData resetData = new ResetData();
                    resetData.reset_count = int.Parse(GetValue(elm, "reset_count"));
                    resetData.free_count = int.Parse(GetValue(elm, "free_count"));
                    resetData.gem_count = int.Parse(GetValue(elm, "gem_count"));
                    ES2.Save<ResetData>(resetData, ES2EX.GetTag("ResetData"));
                    break;
                case ("HeartData"):
                    HeartEx heartData = new HeartEx();
                    heartData.saveGems = GetValue(elm, "saveGems");
                    heartData.saveHeart = GetValue(elm, "saveHeart");
                    heartData.savePiece = GetValue(elm, "savePiece");
                    heartData.TapHeart = GetValue(elm, "TapHeart");
                    heartData.SeedVelue = GetValue(elm, "SeedVelue");
                    heartData.saveSeedCnt = int.Parse(GetValue(elm, "saveSeedCnt"));
                    ES2.Save<HeartEx>(heartData, ES2EX.GetTag("HeartData"));
                    break;
                case ("AdTime"):
                    AdTime adTime = new AdTime();
                    adTime.Heart = int.Parse(GetValue(elm, "Heart"));
                    adTime.Gem = int.Parse(GetValue(elm, "Gem"));
                    ES2.Save<AdTime>(adTime, ES2EX.GetTag("AdTime"));
                    break;
                case ("AdTimeDate"):
                    AdTimeDate adTimeDate = new AdTimeDate();
                    adTimeDate.Heart = DateTime.Parse(GetValue(elm, "Heart"));
                    adTimeDate.Gem = DateTime.Parse(GetValue(elm, "Gem"));
                    ES2.Save<AdTimeDate>(adTimeDate, ES2EX.GetTag("AdTimeDate"));
                    break;
                case ("OptionDataEx"):
                    OptionDataEX optionDataEx = new OptionDataEX();
                    optionDataEx.IsBgOn = bool.Parse(GetValue(elm, "IsBgOn"));
                    optionDataEx.IsEffectOn = bool.Parse(GetValue(elm, "IsEffectOn"));
                    optionDataEx.IsShadowOn = bool.Parse(GetValue(elm, "IsShadowOn"));
                    optionDataEx.IsPushOn = bool.Parse(GetValue(elm, "IsPushOn"));
                    ES2.Save<OptionDataEX>(optionDataEx, ES2EX.GetTag("OptionDataEx"));
                    break;
                case ("Achievement"):
                    AchievementData achievementData = new AchievementData();
                    achievementData.TapCount = int.Parse(GetValue(elm, "TapCount"));
                    achievementData.ResetCount = int.Parse(GetValue(elm, "ResetCount"));
                    achievementData.UsingSeedCount = int.Parse(GetValue(elm, "UsingSeedCount"));
                    achievementData.TotalSeedCount = int.Parse(GetValue(elm, "TotalSeedCount"));
                    achievementData.ExploreCount = int.Parse(GetValue(elm, "ExploreCount"));
                    achievementData.ArtifactCount = int.Parse(GetValue(elm, "ArtifactCount"));
                    achievementData.PlayNoteCount = int.Parse(GetValue(elm, "PlayNoteCount"));
                    achievementData.TapDialogCount = int.Parse(GetValue(elm, "TapDialogCount"));
                    achievementData.GetBonusCount = int.Parse(GetValue(elm, "GetBonusCount"));
                    ES2.Save<AchievementData>(achievementData, ES2EX.GetTag("Achievement"));
                    break;
                case ("ArtifactData"):
                    ArtifactData artifactData = new ArtifactData();
                    // Same 1 to 20 range as the writer. GetArtifactIndex turns the number into the
                    // index that the three setters take.
                    for (int idx = 1; idx < 21; ++idx)
                    {
                        ArtifactTabIndex2 artifactIdx = artifactData.GetArtifactIndex(idx);
                        artifactData.SetArtifactLv(artifactIdx, int.Parse(GetValue(elm, "Artifact" + idx + "Lv")));
                        artifactData.SetArtifactEffect(artifactIdx, float.Parse(GetValue(elm, "Artifact" + idx + "Effect")));
                        // The BigInteger is rebuilt from the text its own ToString produced on the
                        // save side.
                        artifactData.SetArtifactHeart(artifactIdx, new BigInteger(GetValue(elm, "Artifact" + idx + "EffectHeart")));
                    }
                    artifactData.ArtifactTotalHeartEffect = new BigInteger(GetValue(elm, "ArtifactTotalHeartEffect"));
                    ES2.Save<ArtifactData>(artifactData, ES2EX.GetTag("ArtifactData"));
                    break;
                case ("LvSaveData"):
                    LvSaveData lvSaveData = new LvSaveData();
                    lvSaveData.OasisLv = int.Parse(GetValue(elm, "OasisLv"));
                    lvSaveData.BeforeOasisLv = int.Parse(GetValue(elm, "BeforeOasisLv"));
                    lvSaveData.SeedLv = int.Parse(GetValue(elm, "SeedLv"));
                    lvSaveData.CloudLv = int.Parse(GetValue(elm, "CloudLv"));
                    lvSaveData.WaterholeLv = int.Parse(GetValue(elm, "WaterholeLv"));
                    lvSaveData.RainLv = int.Parse(GetValue(elm, "RainLv"));
                    lvSaveData.WindLv = int.Parse(GetValue(elm, "WindLv"));
                    lvSaveData.GoddessLv = int.Parse(GetValue(elm, "GoddessLv"));
                    lvSaveData.SpringLv = int.Parse(GetValue(elm, "SpringLv"));
                    lvSaveData.FlowerLv = int.Parse(GetValue(elm, "FlowerLv"));
                    lvSaveData.MirageLv = int.Parse(GetValue(elm, "MirageLv"));
                    lvSaveData.QuestBonus = int.Parse(GetValue(elm, "QuestBonus"));
                    lvSaveData.Explore1Lv = int.Parse(GetValue(elm, "Explore1Lv"));
                    lvSaveData.Explore2Lv = int.Parse(GetValue(elm, "Explore2Lv"));
                    lvSaveData.Explore3Lv = int.Parse(GetValue(elm, "Explore3Lv"));
                    lvSaveData.Explore4Lv = int.Parse(GetValue(elm, "Explore4Lv"));

                    // Same 1 to 10 range as the writer; a missing QuestNLv or QuestNAuto child
                    // throws.
                    for (int idx = 1; idx < 11; ++idx)
                    {
                        lvSaveData.SetQuestLv(idx, int.Parse(GetValue(elm, "Quest" + idx + "Lv")));
                        lvSaveData.SetQuestAuto(idx, bool.Parse(GetValue(elm, "Quest" + idx + "Auto")));
                    }
                    ES2.Save<LvSaveData>(lvSaveData, ES2EX.GetTag("LvSaveData"));
                    break;
                case ("OptionData"):
                    OptionData optionData = new OptionData();
                    optionData.IsBgOn = bool.Parse(GetValue(elm, "IsBgOn"));
                    optionData.IsEffectOn = bool.Parse(GetValue(elm, "IsEffectOn"));
                    optionData.IsShadowOn = bool.Parse(GetValue(elm, "IsShadowOn"));
                    ES2.Save<OptionData>(optionData, ES2EX.GetTag("OptionData"));
                    break;
                case ("Lands"):
                    List<int> lands = new List<int>();
                    // Children are read in document order by their value attribute, whatever their
                    // name, so the list comes back in the order it was written.
                    var listElms = elm.Elements();
                    foreach (var listElm in listElms)
                    {
                        lands.Add(int.Parse(listElm.Attribute("value").Value));
                    }
                    // The list overload of ES2.Save stores the whole list under the key at once.
                    ES2.Save<int>(lands, ES2EX.GetTag("Lands"));
                    break;
                case ("Group"):
                    List<string> group = new List<string>();
                    var groupElms = elm.Elements();
                    foreach (var groupElm in groupElms)
                    {
                        group.Add(groupElm.Attribute("value").Value);
                    }
                    ES2.Save<string>(group, ES2EX.GetTag("Group"));
                    break;
                case ("ExploreData3"):
                    List<ExploreDataEx> exploreData = new List<ExploreDataEx>();
                    var exploreElms = elm.Elements();
                    // Each "list" child becomes one record; its field children are read by name,
                    // so their order inside it does not matter.
                    foreach (var exploreElm in exploreElms)
                    {
                        ExploreDataEx tmpData = new ExploreDataEx();
                        tmpData.Goal = GetValue(exploreElm, "Goal");
                        tmpData.Exvalue = GetValue(exploreElm, "Exvalue");
                        tmpData.PreValue = GetValue(exploreElm, "PreValue");
                        tmpData.ProgressTime = DateTime.Parse(GetValue(exploreElm, "ProgressTime"));
                        tmpData.CoolTime = DateTime.Parse(GetValue(exploreElm, "CoolTime"));
                        exploreData.Add(tmpData);
                    }
                    ES2.Save<ExploreDataEx>(exploreData, ES2EX.GetTag("ExploreData3"));
                    break;
                case ("QuestSaveDataEX"):
                    List<QuestSaveDataEx> questSaveDataEx = new List<QuestSaveDataEx>();
                    var questSaveExElms = elm.Elements();
                    foreach (var questSaveElm in questSaveExElms)
                    {
                        QuestSaveDataEx tmpData = new QuestSaveDataEx();
                        tmpData.EndTime = DateTime.Parse(GetValue(questSaveElm, "EndTime"));
                        tmpData.InComplete = bool.Parse(GetValue(questSaveElm, "InComplete"));
                        tmpData.Tick = float.Parse(GetValue(questSaveElm, "Tick"));
                        questSaveDataEx.Add(tmpData);
                    }
                    ES2.Save<QuestSaveDataEx>(questSaveDataEx, ES2EX.GetTag("QuestSaveDataEX"));
                    break;
                case ("QuestSaveData"):
                    List<QuestSaveData> questSaveData = new List<QuestSaveData>();
                    var questSaveElms = elm.Elements();
                    foreach (var questSaveElm in questSaveElms)
                    {
                        QuestSaveData tmpData = new QuestSaveData();
                        tmpData.Timer = float.Parse(GetValue(questSaveElm, "Timer"));
                        tmpData.InComplete = bool.Parse(GetValue(questSaveElm, "InComplete"));
                        tmpData.Tick = float.Parse(GetValue(questSaveElm, "Tick"));
                        questSaveData.Add(tmpData);
                    }
                    ES2.Save<QuestSaveData>(questSaveData, ES2EX.GetTag("QuestSaveData"));
                    break;
                // Every element without its own case is a single value written by SetElem.
                default:
                    SetValueSaved(elm);
                    break;
            }
        }
        return true;
    }

    /// <summary>
    /// Saves a single value under the element's own name and picks the parse from the type
    /// attribute. It handles only the four type names the SetElem calls produce; any other type
    /// string is passed over without saving. A missing type or value attribute makes Attribute
    /// return null, and the .Value access then throws.
    /// </summary>
    static void SetValueSaved(XElement elm)
    {
        string type = elm.Attribute("type").Value;
        string value = elm.Attribute("value").Value;
        switch (type)
        {
            // bool.Parse ignores case, so the "True" and "False" written by bool.ToString read
            // back.
            case ("System.Boolean"):
                ES2.Save<bool>(bool.Parse(value), ES2EX.GetTag(elm.Name.ToString()));
                break;
            case ("System.Int32"):
                ES2.Save<int>(int.Parse(value), ES2EX.GetTag(elm.Name.ToString()));
                break;
            case ("System.String"):
                ES2.Save<string>(value, ES2EX.GetTag(elm.Name.ToString()));
                break;
            case ("System.DateTime"):
                ES2.Save<DateTime>(DateTime.Parse(value), ES2EX.GetTag(elm.Name.ToString()));
                break;
        }
    }

    /// <summary>
    /// Returns the value attribute of the first child named key. A missing child or attribute
    /// throws a NullReferenceException instead of giving a default, which ends the whole load.
    /// </summary>
    static string GetValue(XElement elm, string key)
    {
        var data = elm.Element(key);

        return data.Attribute("value").Value;
    }
}
