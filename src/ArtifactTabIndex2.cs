using UnityEngine;

public enum ArtifactTabIndex2
{
	/// <summary>
	/// Artifact is 4, so these values run from 400 (Artifact01) to 419 (Artifact20), with Max at 420.
	/// </summary>
	Artifact01 = (int)MenuIndex.Artifact * 100,
	Artifact02,
	Artifact03,
	Artifact04,
	Artifact05,
	Artifact06,
	Artifact07,
	Artifact08,
	Artifact09,
	Artifact10,
	Artifact11,
	Artifact12,
	Artifact13,
	Artifact14,
	Artifact15,
	Artifact16,
	Artifact17,
	Artifact18,
	Artifact19,
	Artifact20,
	Max
}
