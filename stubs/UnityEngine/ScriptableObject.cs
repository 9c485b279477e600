// Stand-in for UnityEngine.ScriptableObject (Unity can't be had here): a data object made with
// CreateInstance, which runs its constructor.
namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new()
        {
            return new T();
        }
    }
}
