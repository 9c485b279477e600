// Placeholder: issue 6 gives it its behaviour.
public static class SVEngineNotifications
{
    public static void RaiseSound(string soundId, bool a, bool b) { throw new System.NotImplementedException("issue 6"); }
}
