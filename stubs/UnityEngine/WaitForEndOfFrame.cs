// Stand-in for UnityEngine.WaitForEndOfFrame (Unity can't be had here): resumes a coroutine at the
// end of the frame.
namespace UnityEngine
{
    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }
}
