/*
 * A lazily created singleton holds a scene name as a prefix plus a two-character suffix, so new
 * scene names can be built by swapping the suffix or the prefix.
 */
using System.Collections.Generic;
using UnityEngine;

public class SceneNameSelecter
{
    private string select = string.Empty;
    private string prefix_name = string.Empty;
    private string select_prefix = string.Empty;

    private string name = string.Empty;

    private static SceneNameSelecter _get = null;
    public static SceneNameSelecter GET
    {
        get
        {
            if (_get == null)
                _get = new SceneNameSelecter();
            return _get;
        }
    }
    public string NAME
    {
        get
        {
            return name;
        }
        set
        {
            name = value;
            // Drops the last two characters: "Stage01" gives the prefix "Stage". A name shorter
            // than two characters makes Remove throw.
            prefix_name = name.Remove(name.Length - 2, 2);
        }
    }

    public void SetSelectPrefix(string name)
    {
        select_prefix = name;
    }
    public string GetSelectPrefix()
    {
        return select_prefix;
    }
    public string GetPrefix()
    {
        return prefix_name;
    }
    public void SetPreFix(string name)
    {
        prefix_name = name;
    }
    public void MakeSceneName(string idx)
    {
        // Writes the field directly, so prefix_name is not recomputed from the result.
        name = prefix_name + idx;
    }
    public void MakeSelectPrefixName(string idx)
    {
        SetPreFix(select_prefix);
        MakeSceneName(idx);
    }
}
