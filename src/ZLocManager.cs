// Placeholder: issue 5 gives it its behaviour.
public static class ZLocManager
{
    public static string DefaultLocale { get { throw new System.NotImplementedException("issue 5"); } }
}
