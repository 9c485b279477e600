// Stand-in for UnityEngine.YieldInstruction (Unity can't be had here): the base of what a coroutine
// yields.
namespace UnityEngine
{
    public class YieldInstruction
    {
    }
}
