/*
 * Plain integer counters grouped by game area, each starting at zero; the class holds only public
 * fields and no logic.
 */
using UnityEngine;

using ForceFieldData;

public class AchievementData
{
	// Universe
	public int TapCount =0;

	// Reset
	public int ResetCount =0;
	public int UsingSeedCount =0;
	public int TotalSeedCount =0;

	// Quest
	public int ExploreCount =0;

	// Artifact
	public int ArtifactCount =0;

	// Note
	public int PlayNoteCount =0;
	public int TapDialogCount =0;

	// Bonus
	public int GetBonusCount =0;
}
