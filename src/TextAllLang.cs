/*
 * On enable, shows the listLang entry for the current language on the attached Text, swapping the
 * font if needed and turning literal \n into line breaks.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class TextAllLang : MonoBehaviour {

	public List<string> listLang = new List<string>();
	public void OnEnable()
	{
		var nLang = LanguageSetting.GetLang();
		if(nLang >= 0 && listLang.Count > nLang )
		{
			var text = GetComponent<Text>();
			if(text != null && text.font != LanguageSetting.GetFont())
				text.font =  LanguageSetting.GetFont();

			if(text != null)
				text.text = listLang[nLang].Replace("\\n","\n");
		}
	}
}
