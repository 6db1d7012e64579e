using UnityEngine;

/// <summary>
/// Text of the Multilingual table in the current language. The column index is the
/// LanguageSetting code: 0 KR, 1 US, 2 JP, 3 CN, 4 TW, 5 DE, 6 RU, 7 ES, 8 IT, 9 id, 10 th,
/// 11 PT, 12 FR; an unknown code reads the US column. A missing id gives an empty string.
/// </summary>
public static class EditText
{
	public static string Text(int id)
	{
		Multilingual row;
		if (Table.Data_Multilingual == null || !Table.Data_Multilingual.TryGetValue(id, out row))
			return string.Empty;

		switch (LanguageSetting.GetLang())
		{
			case 0: return row.KR;
			case 2: return row.JP;
			case 3: return row.CN;
			case 4: return row.TW;
			case 5: return row.DE;
			case 6: return row.RU;
			case 7: return row.ES;
			case 8: return row.IT;
			case 9: return row.id;
			case 10: return row.th;
			case 11: return row.PT;
			case 12: return row.FR;
			default: return row.US;
		}
	}

	public static string AddString(params string[] strs)
	{
		return string.Concat(strs);
	}
}

/// <summary>
/// A text id handed to GameScene.SetText as a format argument: it is looked up when the text is
/// written, so it follows language changes.
/// </summary>
public class sConv
{
	int num;

	public sConv(int num) { this.num = num; }

	public string GetText() { return EditText.Text(num); }

	public override string ToString() { return GetText(); }
}
