using UnityEngine;

/// <summary>
/// Table keys of the artifacts that CalcSystem unlocks by counters (same values as
/// ArtifactTabIndex2.Artifact02, 04 and 05).
/// </summary>
public static class OBJECT_DEFINE
{
	public const int ARTIFACT2_INDEX = 401;
	public const int ARTIFACT4_INDEX = 403;
	public const int ARTIFACT5_INDEX = 404;
}

/// <summary>
/// Source of a heart gain, the type argument of CalcSystem.CheckCalcType. Rewards (explore, events)
/// pass TYPE_BONUSHEART; quests pass 2, which has no member.
/// </summary>
public enum eCASH
{
	TYPE_BONUSHEART = 0,
	TYPE_TAP = 1,
	TYPE_SEEDTIME_RECOVERY = 3,
	TYPE_SKILL = 4
}

public static class CalcIndex
{
	// A treasure reward counts as a bonus heart gain.
	public const int GetHeart = (int)eCASH.TYPE_BONUSHEART;
}

/// <summary>
/// Rewarded-ad types for GameScene.ShowVideoAd; 4 is the daily-login ad that doubles the gems.
/// </summary>
public static class EA_ADMOB
{
	public const int DOUBLE = 4;
}

/// <summary>
/// How long an animation state lasts (time plus up to time_rand seconds) and the path speed the
/// mover blends to over speed_blend_time.
/// </summary>
[System.Serializable]
public struct ANI_STATE
{
	public float time;
	public float time_rand;
	public float speed;
	public float speed_blend_time;
}
