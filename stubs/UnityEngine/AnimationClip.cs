// Stand-in for UnityEngine.AnimationClip (Unity can't be had here): only its length in seconds, set
// by the host.
namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public float length { get; set; }
    }
}
