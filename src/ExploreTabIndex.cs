using UnityEngine;

public enum ExploreTabIndex
{
	/// <summary>
	/// Explore is 3, so these values run from 300 (Explore1) to 303 (Explore4), with Max at 304.
	/// </summary>
	Explore1 = (int)MenuIndex.Explore * 100,
	Explore2,
	Explore3,
	Explore4,
	Max
}
