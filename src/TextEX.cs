using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TextEX : MonoBehaviour
{
    public int str_key = 0;

    /// <summary>
    /// -1 never matches a language, so the first enable with a nonzero key always applies text.
    /// </summary>
    [HideInInspector]
    public int language = -1;

	[HideInInspector]
	public static Action<Text, int> action = null;

	[HideInInspector]
	public static List<TextEX> arleadys = new List<TextEX>();
    
	/// <summary>
	/// 언어값이 다를 때 예약
	/// </summary>
    private void OnEnable()
    {
        if (str_key == 0 || language == LanguageSetting.GetLang()) return;

        language = LanguageSetting.GetLang();
        if ( ! DoAction() )
        {
        	arleadys.Add(this);
        }
    }

	/// <summary>
	/// 즉시 실행
	/// </summary>
	public bool DoAction()
	{
		if (action == null) return false;

		// Needs a Text on the same object; the action is given the key and fills in the text.
		action(this.transform.GetComponent<Text>(), str_key);
		return true;
	}

	/// <summary>
	/// 액션 초기화시 예약된 목록 실행
	/// </summary>
	public static void DoArleadys()
	{
		if (0 >= arleadys.Count) return;
		for(int i = 0; i < arleadys.Count; ++i)
		{
			// One destroyed since it was queued (a scene change, say) is skipped.
			if (arleadys[i] != null) arleadys[i].DoAction();
		}
		arleadys.Clear();
	}
}
