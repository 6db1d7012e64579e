/// <summary>
/// Where the game is in its start-up: everything up to INTRO is still loading (no saving yet),
/// INGAME means the land is shown and play has begun.
/// </summary>
public enum EVENT_TYPE
{
	NONE = 0,
	INTRO,
	INGAME
}
