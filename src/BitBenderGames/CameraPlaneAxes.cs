using UnityEngine;

namespace BitBenderGames
{
	/// <summary>
	/// Indicate whether menu items are in 2d (side scroll) or 3D (top down)
	/// </summary>
	public enum CameraPlaneAxes : int
	{
		/// <summary>
		/// The values are explicit, because renumbering would change serialized inspector choices.
		/// </summary>
		XY_2D_SIDESCROLL = 0,
		XZ_TOP_DOWN = 1
	};
}
