// Stand-in for UnityEngine.AnimationEvent (Unity can't be had here): what an animation event passes
// to the method it names.
namespace UnityEngine
{
    public sealed class AnimationEvent
    {
        public string stringParameter { get; set; } = string.Empty;

        public float floatParameter { get; set; }

        public Object objectReferenceParameter { get; set; }
    }
}
