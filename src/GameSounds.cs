// Placeholder: issue 6 gives it its behaviour.
public static class GameSounds
{
    public static bool bDebugSounds;
}
