// Stand-in for UnityEngine.AnimatorStateInfo (Unity can't be had here): the length of the state.
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        readonly float m_Length;

        internal AnimatorStateInfo(float length)
        {
            m_Length = length;
        }

        public float length
        {
            get { return m_Length; }
        }
    }
}
