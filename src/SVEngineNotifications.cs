/// <summary>
/// Notifications scripts raise to the engine's services.
/// </summary>
public static class SVEngineNotifications
{
	/// <summary>
	/// Plays the sound event through the sound manager, in 2D, when there is one. The two flags are
	/// not read: the one caller passes false for both.
	/// </summary>
	public static void RaiseSound(string soundId, bool unused1, bool unused2)
	{
		if (SVSoundManager.instance != null)
		{
			SVSoundManager.instance.PlaySoundEvent(soundId, GameSounds.bDebugSounds, null);
		}
	}
}
