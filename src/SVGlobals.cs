// Placeholder: issue 5 gives it its behaviour.
public static class SVGlobals
{
    public static T GetManager<T>() where T : UnityEngine.Object { throw new System.NotImplementedException("issue 5"); }
}
