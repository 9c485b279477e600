// Stand-in for UnityEngine.Resources (Unity can't be had here): the assets the host put under a path.
namespace UnityEngine
{
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            if (path != null && Engine.s_resources.TryGetValue(path, out Object asset))
                return asset as T;
            return null;
        }
    }
}
