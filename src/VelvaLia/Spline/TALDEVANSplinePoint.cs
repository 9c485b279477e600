using UnityEngine;

namespace VelvaLia.Spline
{
    /// <summary>
    /// A control point of a spline. It hangs under the spline's point root.
    /// </summary>
    public class TALDEVANSplinePoint : MonoBehaviour
    {
        //! Length of the segment that ends at this point, written by TALDEVANSpline.CalculateLengths.
        [SerializeField]
        float m_length = 0;
        //! Length of the segment that ends at this point.
        public float Length
        {
            get { return m_length; }
            set { m_length = value; }
        }

        //! Object this point is welded to, or null.
        [SerializeField]
        GameObject m_weld;
        //! Object this point is welded to, or null.
        public GameObject Weld
        {
            get { return m_weld; }
            set { m_weld = value; }
        }

        /// <summary>
        /// Place of this point along the spline in 0..1: the lengths of the segments up to it over the
        /// spline's length. Point 1 starts the spline, so its own length (the closing segment of a
        /// loop) is not counted. 0 for the start cap and while the spline has no length yet.
        /// </summary>
        public float tVal
        {
            get
            {
                TALDEVANSpline spline = Spline;
                if( spline == null || spline.Length <= 0 )
                    return 0.0f;

                // Each point holds the length of the segment that ends at it.
                float accum = 0.0f;
                for( int i = 1; i < spline.Count(); ++i )
                {
                    if( spline.GetControlPoint(i) == this )
                        return accum / spline.Length;

                    accum += spline.GetPointLength(i + 1);
                }

                return 0.0f;
            }
        }

        //! The spline this point belongs to: the parent of its point root.
        TALDEVANSpline Spline
        {
            get { return transform.parent != null ? transform.parent.parent.GetComponent<TALDEVANSpline>() : null; }
        }

        /// <summary>
        /// A destroyed point leaves its spline's list, so callers such as MakeLoop can destroy a point
        /// and go on with a list that holds only live points.
        /// </summary>
        void OnDestroy()
        {
            TALDEVANSpline spline = Spline;
            if( spline != null )
                spline.RemovePoint(this, false);
        }
    }
}
