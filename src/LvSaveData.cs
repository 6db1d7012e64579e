/*
 * Holds saved levels: ten quests each with a level and an auto flag, four explore levels, and a
 * set of nature levels. Only the quest fields have accessors, keyed by number 1–10; the explore
 * and nature fields are read and written directly.
 */
using UnityEngine;

using ForceFieldData;

public class LvSaveData
{
	// Quest
	public int Quest1Lv    = 0;
	public bool Quest1Auto = false;
	public int Quest2Lv    = 0;
	public bool Quest2Auto = false;
	public int Quest3Lv    = 0;
	public bool Quest3Auto = false;
	public int Quest4Lv    = 0;
	public bool Quest4Auto = false;
	public int Quest5Lv    = 0;
	public bool Quest5Auto = false;
	public int Quest6Lv    = 0;
	public bool Quest6Auto = false;
	public int Quest7Lv    = 0;
	public bool Quest7Auto = false;
	public int Quest8Lv    = 0;
	public bool Quest8Auto = false;
	public int Quest9Lv    = 0;
	public bool Quest9Auto = false;
	public int Quest10Lv   = 0;
	public bool Quest10Auto = false;

	/// <summary>
	/// A single value outside the numbered quest fields; none of the accessors below read or write
	/// it.
	/// </summary>
	public int QuestBonus = 0;

	// Explore
	public int	Explore1Lv  = 0;
	public int	Explore2Lv  = 0;
	public int	Explore3Lv  = 0;
	public int	Explore4Lv  = 0;

	// Nature
	public int OasisLv       = 1;
	public int BeforeOasisLv = 1;
	public int SeedLv        = 1;
	public int CloudLv       = 1;
	public int WaterholeLv   = 1;
	public int RainLv        = 1;
	public int WindLv        = 1;
	public int GoddessLv     = 1;
	public int SpringLv      = 1;
	public int FlowerLv      = 1;
	public int MirageLv      = 1;

	/// <summary>
	/// Reads a quest level by number; an idx outside 1–10 returns 0, the same as a quest that was
	/// never levelled.
	/// </summary>
	public int GetQuestLv( int idx )
	{
		switch ( idx )
		{
		case 1: return this.Quest1Lv;
		case 2: return this.Quest2Lv;
		case 3: return this.Quest3Lv;
		case 4: return this.Quest4Lv;
		case 5: return this.Quest5Lv;
		case 6: return this.Quest6Lv;
		case 7: return this.Quest7Lv;
		case 8: return this.Quest8Lv;
		case 9: return this.Quest9Lv;
		case 10: return this.Quest10Lv;
		}

		return 0;
	}

	/// <summary>
	/// An unmatched idx returns false, the same as the default of every auto flag.
	/// </summary>
	public bool GetQuestAuto( int idx )
	{
		switch ( idx )
		{
		case 1: return this.Quest1Auto;
		case 2: return this.Quest2Auto;
		case 3: return this.Quest3Auto;
		case 4: return this.Quest4Auto;
		case 5: return this.Quest5Auto;
		case 6: return this.Quest6Auto;
		case 7: return this.Quest7Auto;
		case 8: return this.Quest8Auto;
		case 9: return this.Quest9Auto;
		case 10: return this.Quest10Auto;
		}
		
		return false;
	}

	/// <summary>
	/// An idx outside 1–10 is ignored without any signal, so every field stays unchanged and a
	/// later GetQuestLv with that index still returns 0.
	/// </summary>
	public void SetQuestLv( int idx, int lv )
	{
		switch ( idx )
		{
		case 1: this.Quest1Lv = lv; break;
		case 2: this.Quest2Lv = lv; break;
		case 3: this.Quest3Lv = lv; break;
		case 4: this.Quest4Lv = lv; break;
		case 5: this.Quest5Lv = lv; break;
		case 6: this.Quest6Lv = lv; break;
		case 7: this.Quest7Lv = lv; break;
		case 8: this.Quest8Lv = lv; break;
		case 9: this.Quest9Lv = lv; break;
		case 10: this.Quest10Lv = lv; break;
		}
	}

	public void SetQuestAuto( int idx, bool auto )
	{
		switch ( idx )
		{
		case 1: this.Quest1Auto = auto; break;
		case 2: this.Quest2Auto = auto; break;
		case 3: this.Quest3Auto = auto; break;
		case 4: this.Quest4Auto = auto; break;
		case 5: this.Quest5Auto = auto; break;
		case 6: this.Quest6Auto = auto; break;
		case 7: this.Quest7Auto = auto; break;
		case 8: this.Quest8Auto = auto; break;
		case 9: this.Quest9Auto = auto; break;
		case 10: this.Quest10Auto = auto; break;
		}
	}
}
