/*
 * Builds ES2 save paths of the form "SaveData?tag=<tag>" and wraps ES2 existence checks and loads.
 * The callback receives a loaded value only when its key exists.
 */
using ES2Types;
using System.Collections.Generic;
using System;

public static class ES2EX
{
    public static string GetTag(string tag)
    {
        return string.Format("SaveData?tag={0}", tag);
    }

    /// <summary>
    /// The option is appended with no separator, so it must carry its own "&amp;". For example,
    /// ("Lands", "&amp;savelocation=PlayerPrefs") gives
    /// "SaveData?tag=Lands&amp;savelocation=PlayerPrefs".
    /// </summary>
    public static string GetTag(string tag, string option)
    {
        return string.Format("SaveData?tag={0}{1}", tag, option);
    }

    public static bool Exists(string tag, Action<bool, string> act = null)
    {
        var check_txt = GetTag(tag);
        var check = ES2.Exists(check_txt);
        if (act != null)
        {
            act(check, check_txt); 
        }

        return check;
    }

    /// <summary>
    /// Returns false and loads nothing when the path is empty, the key is missing, or act is null.
    /// </summary>
    public static bool CheckNLoad<T>(string path, System.Action<T> act)
    {
        if (string.IsNullOrEmpty(path) == false && ES2.Exists(path) == true && act != null)
        {
            act(ES2.Load<T>(path));
            return true;
        }

        return false;
    }

    public static bool CheckNLoadList<T>(string path, System.Action<List<T>> act)
    {
        if (string.IsNullOrEmpty(path) == false && ES2.Exists(path) == true && act != null)
        {
            act(ES2.LoadList<T>(path));
            return true;
        }

        return false;
    }
}
