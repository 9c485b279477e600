using UnityEngine;

namespace VelvaLia.Spline
{
    /// <summary>
    /// A node that marks a place along a spline. It hangs under the spline's anchor node root.
    /// </summary>
    public class TALDEVANSplineAnchorNode : MonoBehaviour
    {
        //! Place of the node along the spline, 0..1.
        [SerializeField]
        float m_tVal = 0;
        //! Place of the node along the spline, 0..1.
        public float tVal
        {
            get { return m_tVal; }
        }

        //! Place the node at t along the spline.
        public void SetStartTValue(float t)
        {
            m_tVal = t;
        }
    }
}
