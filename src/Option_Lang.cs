/*
 * Keeps the chosen language as an integer code in the static lang field, loaded lazily from and
 * saved to the PlayerPrefs key "Lang", and loads a font for it. Both SetLang overloads set the
 * code, reload the font and persist it, so GetLang, GetSystemLang and GetFont agree afterwards.
 * Option_Lang builds one toggle per child button named with a code, highlights the current one,
 * and on a click applies the new language and refreshes game text.
 */
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.UI;

public static class LanguageSetting
{
    public static Font font;

    public static int GetLang()
    {
        // A lang of -1 means nothing loaded yet; after the first call the cached value is returned
        // without reading PlayerPrefs.
        if (lang != -1)
            return lang;

        lang = PlayerPrefs.GetInt("Lang", -1);
        if (lang != -1)
            return lang;

        // With no saved value the default is ChineseSimplified, code 3, which SetLang also saves.
        SetLang(SystemLanguage.ChineseSimplified);
        return lang;
    }

    public static SystemLanguage GetSystemLang()
    {
        // Code 1, and any code without a case, maps to English, matching the default branch of
        // SetLang. Chinese and ChineseTraditional both store 4, which reads back as Chinese.
        switch(GetLang())
        {
            case 0: return SystemLanguage.Korean;
            case 2: return SystemLanguage.Japanese;
            case 3: return SystemLanguage.ChineseSimplified;
            case 4: return SystemLanguage.Chinese;
            case 5: return SystemLanguage.German;
            case 6: return SystemLanguage.Russian;
            case 7: return SystemLanguage.Spanish;
            case 8: return SystemLanguage.Italian;
            case 9: return SystemLanguage.Indonesian;
            case 10: return SystemLanguage.Thai;
            case 11: return SystemLanguage.Portuguese;
            case 12: return SystemLanguage.French;
            default: return SystemLanguage.English;
        }
    }
    public static void SetLang(SystemLanguage value)
    {
        switch(value)
        {
            case SystemLanguage.Korean: lang = 0; break;
            case SystemLanguage.Japanese: lang = 2; break;
            case SystemLanguage.ChineseSimplified: lang = 3; break;
            case SystemLanguage.ChineseTraditional:
            case SystemLanguage.Chinese: lang = 4; break;
            case SystemLanguage.German: lang = 5; break;
            case SystemLanguage.Russian: lang = 6; break;
            case SystemLanguage.Spanish: lang = 7; break;
            case SystemLanguage.Italian: lang = 8; break;
            case SystemLanguage.Indonesian: lang = 9; break;
            case SystemLanguage.Thai: lang = 10; break;
            case SystemLanguage.Portuguese: lang = 11; break;
            case SystemLanguage.French: lang = 12; break;
            default: lang = 1; break;
        }

        // SetFont reads the code through GetLang, so lang must be assigned first.
        SetFont();
        PlayerPrefs.SetInt("Lang", lang);
    }

    /// <summary>
    /// Takes the code as given; a code with no case behaves as English in GetSystemLang and gets
    /// the default font.
    /// </summary>
    public static void SetLang(int value)
    {
        lang = value;

        SetFont();
        PlayerPrefs.SetInt("Lang", lang);
    }

    public static Font GetFont()
    {
        if (font == null)
            SetFont();

        return font;
    }

    public static void SetFont()
    {
        switch(GetLang())
        {
            case 0: font = Resources.Load<Font>("Font/NanumGothicBold"); break;
            case 3: case 4: font = Resources.Load<Font>("Font/DroidSans"); break;
            case 2: font = Resources.Load<Font>("Font/Boku2-Bold"); break;
            case 10: font = Resources.Load<Font>("Font/NotoSansThai-Bold"); break;
            default:    font = Resources.Load<Font>("Font/NotoSans-Bold"); break;
        }
    }

    public static int lang = -1;
}

public class Option_Lang : WindowPanel
{
    /// <summary>
    /// One language button: its code, the button and label images to recolor, and whether it is the
    /// selected one.
    /// </summary>
    private class stBtnGroup
    {
        public int index;
        public Image btn;
        public Image txt;
        public bool active;
    }
    
    private List<stBtnGroup> lstBtn = new List<stBtnGroup>();

    /// <summary>
    /// Button groups are rebuilt on every open so the highlight reflects the current language.
    /// </summary>
    public override void Open()
    {
        SetBtnBase();
        base.Open();
    }

    private void SetBtnBase()
    {
        lstBtn.Clear();

        List<Button> tmp = new List<Button>();
        tmp.AddRange(GetComponentsInChildren<Button>(true));
        int lang = LanguageSetting.GetLang();
        for (int i = 0; i < tmp.Count; ++i)
        {
            GameObject go = tmp[i].gameObject;
            if (go.name == "Exit")
                continue;

            // Every child button other than Exit, inactive ones included, must be named with its
            // language code, otherwise int.Parse throws.
            int index = int.Parse(go.name);
            stBtnGroup group = new stBtnGroup();
            group.index = index;
            group.btn = go.GetComponent<Image>();
            group.txt = go.transform.Find_N_Get<Image>("Image");
            group.active = index == lang;

            tmp[i].onClick.AddListener(() =>
            {
                SetLang(group.index);
            });

            lstBtn.Add(group);
        }

        BtnSelectedProc();
    }

    /// <summary>
    /// Updates the highlight first, then stores the code, which also reloads the font, and asks the
    /// game scene and tutorial message to refresh before closing the menu.
    /// </summary>
    private void SetLang(int index)
    {
        for (int i = 0; i < lstBtn.Count; ++i)
        {
            lstBtn[i].active = lstBtn[i].index == index;
        }

        BtnSelectedProc();

        LanguageSetting.SetLang(index);
        GameScene.Instance.ChangeLangSet();
        UIControlManager.Instance.RefreshTutorialMsg();

        UIControlManager.Instance.ShowMenu(false);
    }

    private void BtnSelectedProc()
    {
        for (int i = 0; i < lstBtn.Count; ++i)
        {
            // The selected button shows white text on black; the rest are inverted.
            if (lstBtn[i].active)
            {
                lstBtn[i].txt.color = Color.white;
                lstBtn[i].btn.color = Color.black;
            }
            else
            {
                lstBtn[i].txt.color = Color.black;
                lstBtn[i].btn.color = Color.white;
            }
        }
    }

    public override void Close(bool absolute = false)
    {
        base.Close(absolute);
        UIControlManager.Instance.RemoveAllPopup();
    }
}
