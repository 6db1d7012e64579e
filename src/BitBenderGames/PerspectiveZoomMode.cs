using UnityEngine;
 
namespace BitBenderGames
{
	/// <summary>
	/// Menu zoom (for perspective cameras) can either use field of view change, or dolly .
	/// </summary>
	public enum PerspectiveZoomMode 
	{
		/// <summary>
		/// The values are explicit, because renumbering would change serialized inspector choices.
		/// </summary>
		FIELD_OF_VIEW = 0,
		TRANSLATION = 1
	};
}
