using UnityEngine;

namespace VelvaLia.Spline
{
    /// <summary>
    /// A rotation or scale node. Around its place on the spline it blends the evaluated rotation
    /// toward its own rotation, or the scale toward its own local scale: not at all at BlendInT, fully
    /// at tVal, and not at all again at BlendOutT. It hangs under the spline's rotation or scale node
    /// root.
    /// </summary>
    public class TALDEVANSplineBlendNode : MonoBehaviour
    {
        //! Place of the node along the spline, 0..1.
        [SerializeField]
        float m_tVal = 0;
        //! Place of the node along the spline, 0..1.
        public float tVal
        {
            get { return m_tVal; }
        }

        //! Stretch of t before the node over which its blend grows from nothing to full.
        [SerializeField]
        float m_blendIn = 0.1f;
        //! Stretch of t after the node over which its blend falls from full to nothing.
        [SerializeField]
        float m_blendOut = 0.1f;

        //! Where the blend starts.
        public float BlendInT
        {
            get { return m_tVal - m_blendIn; }
        }

        //! Where the blend ends.
        public float BlendOutT
        {
            get { return m_tVal + m_blendOut; }
        }

        //! Does this node blend the rotation.
        [SerializeField]
        bool m_usesRotation = false;
        //! Does this node blend the rotation.
        public bool UsesRotation
        {
            get { return m_usesRotation; }
            set { m_usesRotation = value; }
        }

        //! Does this node blend the scale.
        [SerializeField]
        bool m_usesScale = false;
        //! Does this node blend the scale.
        public bool UsesScale
        {
            get { return m_usesScale; }
            set { m_usesScale = value; }
        }

        //! Place the node at t along the spline.
        public void SetStartTValue(float t)
        {
            m_tVal = t;
        }

        /// <summary>
        /// Blend the spline's own rotation at t (its tangent) toward this node's rotation. False when
        /// the node does not blend rotation or the spline has no rotation at t.
        /// </summary>
        public bool EvaluateRotation(float t, ref Quaternion rot)
        {
            Quaternion splineRot = Quaternion.identity;

            if( !m_usesRotation || !transform.parent.parent.GetComponent<TALDEVANSpline>().GetSplineRotation(t, ref splineRot) )
                return false;

            rot = Quaternion.Slerp(splineRot, transform.rotation, Weight(t));
            return true;
        }

        /// <summary>
        /// Blend a scale of one toward this node's local scale. False when the node does not blend
        /// scale.
        /// </summary>
        public bool EvaluateScale(float t, ref Vector3 scale)
        {
            if( !m_usesScale )
                return false;

            scale = Vector3.Lerp(Vector3.one, transform.localScale, Weight(t));
            return true;
        }

        //! Blend weight at t: rises linearly from 0 at BlendInT to 1 at tVal, then falls to 0 at BlendOutT.
        float Weight(float t)
        {
            if( t < m_tVal )
                return Mathf.Clamp01((t - BlendInT) / m_blendIn);

            if( t > m_tVal )
                return Mathf.Clamp01((BlendOutT - t) / m_blendOut);

            return 1.0f;
        }
    }
}
