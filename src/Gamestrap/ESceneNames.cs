/*
 * Lists three scene identifiers, implicitly numbered 0, 1 and 2 in order.
 */
namespace Gamestrap
{
	public enum ESceneNames
	{
		MainMenu,
		Levels,
		Gameplay
	}
}
