// Stand-in for UnityEngine.RuntimeAnimatorController (Unity can't be had here): the clips an
// Animator plays; the host makes one with its clips.
namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
    }
}
