using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using ScottGarland;

/// <summary>
/// Tunable values. The defaults below are used until the server's public_argument reply arrives;
/// Response_Arguement then overwrites every member the reply names.
/// </summary>
public class Public_Argument
{
	public static Public_Argument GET { get { return CSingleton<Public_Argument>.Instance; } }

	public enum eEVENT
	{
		NONE = 0
	}

	// Seeds: at most SEED_MAX held; a tap gains SEED_GAIN with chance SEED_RAND out of
	// SEED_RAND_MAX; a used seed runs SEED_P_COOL_S seconds and pays every SEED_GAIN_TICK seconds.
	public int SEED_MAX = 10;
	public int SEED_P_COOL_S = 10;
	public float SEED_GAIN_TICK = 1f;
	public int SEED_RAND = 2000;
	public int SEED_RAND_MAX = 10000;
	public int SEED_GAIN = 1;

	// Heart booster: seconds it lasts and the multipliers (the _P ones for the bought package).
	public int BOOSTER_HEART_S = 120;
	public int BOOSTER_HEART_RATE = 2;
	public int BOOSTER_HEART_RATE_P = 2;
	public int BOOSTER_SEED_RATE = 2;
	public int BOOSTER_SEED_RATE_P = 2;

	// Rebirth: oasis level needed, cooldown seconds, and the pieces it gives.
	public int OASIS_RESET_LV = 5;
	public int OASIS_RESET_S = 60;
	public int OASIS_RESET_MIN_PIECE = 5;
	public int OASIS_RESET_PIECE_UP_STEP = 10;
	public uint PIECE_DIVID_VALUE = 10;
	public int OASIS_LV_UP_RATE = 2;
	public int REST_REWARD_S = 60;
	public int REVIEW_LIMIT_LV = 30;

	// Ads (seconds).
	public int AD_HEART_RESET_S = 5;
	public int AD_GEM_RESET_S = 5;
	public int AD_DIALOG_TIME = 60;
	public int MUSIC_HELPER_COOL_S = 60;

	// Treasure chest: spawns every TREASURE_SPAWN_M minutes.
	public int TREASURE_GEM = 10;
	public float TREASURE_SPAWN_M = 0.1f;
	public int TREASURE_TAP_RATE = 100;
	public int TREASURE_AUTO_RATE = 60;

	// Events: the running event and its heart multiplier (1 = none).
	public eEVENT EVENT_TYPE = eEVENT.NONE;
	public int EVENT_VALUE = 1;

	public int ARTIFACT_BONUS_RATE = 10;
	public string TWITTER = "https://twitter.com/";

	const string MAIL = "support@example.com";

	/// <summary>
	/// res is a JSON object of member name to value (string or number); names that are not
	/// members are ignored.
	/// </summary>
	public void Response_Arguement(ref string res)
	{
		var dic = MiniJSONV.Json.Deserialize(res) as Dictionary<string, object>;
		if (dic == null) return;

		foreach (var pair in dic)
		{
			FieldInfo f = GetType().GetField(pair.Key);
			if (f == null || pair.Value == null) continue;

			string v = Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
			f.SetValue(this, f.FieldType.IsEnum ? Enum.Parse(f.FieldType, v, true)
				: Convert.ChangeType(v, f.FieldType, CultureInfo.InvariantCulture));
		}
	}

	/// <summary>
	/// Below 1000 the number itself; above, three digits per unit letter (A = thousand,
	/// B = million, ... Z, AA, AB, ...) with two decimals, or one when detail is false (buttons,
	/// HUD). Example: 1234567 gives "1.23B" ("1.2B").
	/// </summary>
	public string GetBigIntStr(BigInteger value, bool detail = true)
	{
		string s = value.ToString();
		string sign = string.Empty;
		if (s.StartsWith("-")) { sign = "-"; s = s.Substring(1); }
		if (s.Length <= 3) return sign + s;

		int unit = (s.Length - 1) / 3;
		int head = s.Length - unit * 3;
		string dec = s.Substring(head, detail ? 2 : 1).TrimEnd('0');
		return sign + s.Substring(0, head) + (dec.Length > 0 ? "." + dec : string.Empty) + UnitName(unit);
	}

	static string UnitName(int n)
	{
		string s = string.Empty;
		while (n > 0) { n--; s = (char)('A' + n % 26) + s; n /= 26; }
		return s;
	}

	public BigInteger CalcEventValue(BigInteger value)
	{
		return value * EVENT_VALUE;
	}

	public int CalcEventTreasureValue(int value)
	{
		return value * EVENT_VALUE;
	}

	public void SendMail()
	{
		string body = "Device: " + SystemInfo.deviceUniqueIdentifier + "\n";
		Application.OpenURL("mailto:" + MAIL + "?subject=" + Uri.EscapeDataString("Feedback")
			+ "&body=" + Uri.EscapeDataString(body));
	}
}
