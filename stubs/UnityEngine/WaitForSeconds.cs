// Stand-in for UnityEngine.WaitForSeconds (Unity can't be had here): resumes a coroutine after that
// many scaled seconds.
namespace UnityEngine
{
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }
}
