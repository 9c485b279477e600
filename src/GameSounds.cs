/// <summary>
/// The game's sound switches: the debug flag the sound scripts pass to the sound manager.
/// </summary>
public static class GameSounds
{
	public static bool bDebugSounds;
}
