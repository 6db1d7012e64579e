using System.Linq;

/// <summary>
/// Where the player is in the step-by-step tutorial. TUTORIAL_ID is -1 when it is finished or
/// skipped, 0 when it starts from its first step, otherwise the Data_Tutorial key of the current
/// step; it is saved under the "Tutorial" tag.
/// </summary>
public class ActTutoMgr
{
	// The values are Tutorial.progress_trigger in the table.
	public enum eTRIGGER
	{
		None = 0,
		OASIS_LEVEL,
		OASIS_RESET,
		QUEST_LEVELUP,
		QUEST_REWARD,
		HEART_TOTAL,
		MUSIC,
		MUSIC_PLAY,
		TIME,
		SEED_USING,
	}

	static ActTutoMgr _get = null;
	public static ActTutoMgr GET
	{
		get
		{
			if (_get == null)
				_get = new ActTutoMgr();
			return _get;
		}
	}

	public int TUTORIAL_ID { get; set; }

	public Tutorial TUTORIAL
	{
		get
		{
			if (TUTORIAL_ID < 0 || Table.Data_Tutorial == null || Table.Data_Tutorial.Count == 0)
				return null;
			int key = TUTORIAL_ID == 0 ? Table.Data_Tutorial.Keys.Min() : TUTORIAL_ID;
			return Table.Data_Tutorial.ContainsKey(key) ? Table.Data_Tutorial[key] : null;
		}
	}

	// Moves on to the step's next_num; a next_num of 0 ends the tutorial.
	public void CompleteTutorial(Tutorial tuto, bool next)
	{
		TUTORIAL_ID = (next && tuto != null && tuto.next_num > 0) ? tuto.next_num : -1;
	}
}
