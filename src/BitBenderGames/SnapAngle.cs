using UnityEngine;
 
namespace BitBenderGames
{
	/// <summary>
	/// The snap angle indicates which snap element to use: out of which menu item in the list at current pan angle is closest.
	/// In many cases Diagonal45Degrees is useful for 3d tabletops that have square look. Use Straight0Degrees for traditional GUI menus.
	/// </summary>
	public enum SnapAngle : int
	{
		/// <summary>
		/// The values are explicit because Unity stores enums in serialized settings as integers.
		/// Changing a number alters saved menus.
		/// </summary>
		Straight_0_Degrees 		= 0,  // if item is aligned perfectly with cover, then snap to that. If not, to item that is more centered towards cover
		Diagonal_45_Degrees 		= 1,  // best for 3D tabletop : if item is aligned 45 degrees with cover, then snap towards that angle. Else towards more centered item.
	};
}
