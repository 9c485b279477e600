// Placeholder: issue 5 gives it its behaviour.
public static class SVAssetManager
{
    public static T Load<T>(string path, bool unused) where T : UnityEngine.Object { throw new System.NotImplementedException("issue 5"); }
}
