// Placeholder: issue 5 gives it its behaviour.
public static class SVProtoDatabase
{
    public static float GetSetting(string name) { throw new System.NotImplementedException("issue 5"); }
}
