/*
 * Holds the game's static data as one dictionary per table, each mapping an int key to a row
 * object whose public fields mirror that table's columns. The row classes carry no logic. Callers
 * look a row up by key and read fields such as IconName, Info and BuyCost; GemPanel and HeartPanel
 * test ContainsKey first and return without touching their texts when the key is absent.
 */
using System.Collections.Generic;

/// <summary>
/// The game tables, keyed by each row's Num. All are null until Table_Load.Load_TableDB has run.
/// </summary>
public static class Table
{
	public static Dictionary<int, PR> Data_PR;
	public static Dictionary<int, Multilingual> Data_Multilingual;
	public static Dictionary<int, Oasis_Tab> Data_Oasis_Tab;
	public static Dictionary<int, Oasis_Up> Data_Oasis_Up;
	public static Dictionary<int, Seed_Up> Data_Seed_Up;
	public static Dictionary<int, Quest_Tab> Data_Quest_Tab;
	public static Dictionary<int, Quest_Up> Data_Quest_Up;
	public static Dictionary<int, Quest_All> Data_Quest_All;
	public static Dictionary<int, Explore> Data_Explore;
	public static Dictionary<int, Artifact> Data_Artifact;
	public static Dictionary<int, Artifact_Bonus> Data_Artifact_Bonus;
	public static Dictionary<int, ShopHeart> Data_ShopHeart;
	public static Dictionary<int, ShopGem> Data_ShopGem;
	public static Dictionary<int, Achieve> Data_Achieve;
	public static Dictionary<int, Music_Lv> Data_Music_Lv;
	public static Dictionary<int, BGM> Data_BGM;
	public static Dictionary<int, MusicCode> Data_MusicCode;
	public static Dictionary<int, Dialog> Data_Dialog;
	public static Dictionary<int, Dialog_Ad> Data_Dialog_Ad;
	public static Dictionary<int, Tutorial> Data_Tutorial;
	public static Dictionary<int, Land> Data_Land;
}

// Row classes: one public field per column, in the order Table_Load reads them.
public class PR { public int Num; public string Key, Value; }

// One text column per language, in LanguageSetting's code order 0..12.
public class Multilingual { public int Num; public string KR, US, JP, CN, TW, DE, RU, ES, IT, id, th, PT, FR; }

public class Oasis_Tab
{
	public int Num; public string IconName;
	public int Info, Info2, TapPerH, SecPerH, InitValue, HeartIncrease, MaxLv, CostH, CostG, CostIncrease, BuyCost, CoolTime, Oasis_Level, RunTime, More_Info;
}

public class Oasis_Up { public int Num, OasisLv, Type, Increase; public string GroupName; }

public class Seed_Up { public int Num, SeedLv, Type, Increase; }

/// <summary>
/// InitValue, HeartIncrease, Cost and Auto_Heart are held as text, while Auto_Gem and CostIncrease
/// are ints.
/// </summary>
public class Quest_Tab
{
	public int Num; public string IconName; public int Info;
	public string InitValue, HeartIncrease; public float Time; public string Cost;
	public int CostIncrease; public string Auto_Heart; public int Auto_Gem, More_Info;
}

public class Quest_Up { public int Num, QuestLv, Type, SpeedUp, HeartUp; }

public class Quest_All { public int Num, QuestAllLv, Type, SpeedUp, HeartUp; }

public class Explore
{
	public int Num; public string IconName, InitValue;
	public int HeartIncrease, RewardHeart, RewardGem, RunTime, CoolTime, ResetGem, UnlockType, UnlockLv, Option, Info, SubInfo;
}

public class Artifact
{
	public int Num; public string IconName; public int Info, Info2;
	public float InitValue, Increase;
	public int MaxLv, Cost, CostIncrease, BuyCost, UnlockType, UnlockInfo, UnlockInfo2, Type;
}

public class Artifact_Bonus { public int Num, ArtifactTotalLv; public string ArtifactBonus; }

/// <summary>
/// BuyCost is an int gem price; HeartPanel compares it directly with CalcSystem.SAVE_GEM and
/// subtracts it on purchase.
/// </summary>
public class ShopHeart { public int Num; public string IconName; public int Info, Type, BuyCost, Option, Priority; }

/// <summary>
/// BuyCost here is a float that GemPanel appends to "CNY " with the default float formatting, so a
/// price of 6 shows as "CNY 6", and the decimal mark follows the current culture.
/// </summary>
public class ShopGem
{
	public int Num; public string IconName; public int Info, GetGem; public float BuyCost; public int Piece;
	public string TagIcon, Use; public int Priority;
}

public class Achieve { public int Num; public string IconName; public int Info, Info2, Value, RewardGem; }

public class Music_Lv { public int Num, OasisLv, Type; }

public class BGM { public int Num; public string FileName, Title; public int DayType, WeatherType; public string Lang; }

public class MusicCode { public int Num; public string Code; public int Type; }

public class Dialog { public int Num, Info; }

public class Dialog_Ad { public int Num, Info; }

public class Tutorial
{
	public int Num, next_num, open_trigger1, open_trigger2, open_value1, open_value2;
	public int progress_trigger, progress_value, progress_sub_value, progress_value_str;
	public string focus_obj;
}

public class Land { public int Num; public string IconName; public int Price, PriceType; public string PreFix; public int Priority, Service; }
