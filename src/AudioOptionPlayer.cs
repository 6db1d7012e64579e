/// <summary>
/// The sound-effect option as the scene's audio players read it (CustomStateMachineUpdater plays
/// its clips only while SOUND is on).
/// </summary>
public static class AudioOptionPlayer
{
	public static bool SOUND { get; set; } = true;
}
