using UnityEngine;

namespace VelvaLia.Spline
{
    /// <summary>
    /// Moves its object along a spline. Each frame with a spline and a velocity it advances tVal by
    /// the distance covered over the spline's length, lets the spline place the object there and run
    /// its trigger and branch nodes. A looped spline wraps round; an open one stops at its end and
    /// sends SplineEvalFinish with the spline to this object.
    /// </summary>
    public class TALDEVANSplineEval : MonoBehaviour
    {
        //! Object holding the spline followed.
        [SerializeField]
        GameObject m_splineGameObject;
        //! Spline followed, the TALDEVANSpline on m_splineGameObject.
        [SerializeField]
        TALDEVANSpline m_spline;

        //! Place along the spline, 0..1.
        [SerializeField]
        float m_tVal = 0;
        //! Units along the spline per second; negative moves back toward the start.
        [SerializeField]
        float m_velocity = 0;

        //! Write the evaluated position to the world position, else to the local position.
        [SerializeField]
        bool m_useGlobalPosition = true;
        //! Roll into turns.
        [SerializeField]
        bool m_applyBank = false;
        //! Turn the object along the spline.
        [SerializeField]
        bool m_useSplineRotation = true;
        //! Which Euler axes follow the spline's rotation.
        [SerializeField]
        bool m_applyPitch = true;
        [SerializeField]
        bool m_applyHeading = true;
        [SerializeField]
        bool m_applyRoll = true;
        //! Ease toward the spline's rotation instead of snapping to it.
        [SerializeField]
        bool m_smoothRotation = false;
        //! Share of the remaining angle eased each frame when smoothing.
        [SerializeField]
        float m_rotationSmoother = 0.1f;
        //! Write the rotation to the world rotation, else to the local rotation.
        [SerializeField]
        bool m_useGlobalRotation = true;

        //! Local scale at Start, which scale nodes multiply.
        Vector3 m_baseLocalScale = Vector3.one;

        //! Object holding the spline followed; setting it follows the spline on it.
        public GameObject SplineGameObject
        {
            get { return m_splineGameObject; }
            set
            {
                m_splineGameObject = value;
                m_spline = (value != null) ? value.GetComponent<TALDEVANSpline>() : null;
            }
        }

        //! Spline followed.
        protected TALDEVANSpline Spline
        {
            get { return m_spline; }
        }

        //! Place along the spline, 0..1; a branch node sets it back to 0 on the branch.
        public float tVal
        {
            get { return m_tVal; }
            set { m_tVal = value; }
        }

        public float Velocity
        {
            get { return m_velocity; }
            set { m_velocity = value; }
        }

        public bool UseGlobalPosition { get { return m_useGlobalPosition; } }
        public bool ApplyBank { get { return m_applyBank; } }
        public bool UseSplineRotation { get { return m_useSplineRotation; } }
        public bool ApplyPitch { get { return m_applyPitch; } }
        public bool ApplyHeading { get { return m_applyHeading; } }
        public bool ApplyRoll { get { return m_applyRoll; } }
        public bool SmoothRotation { get { return m_smoothRotation; } }
        public float RotationSmoother { get { return m_rotationSmoother; } }
        public bool UseGlobalRotation { get { return m_useGlobalRotation; } }
        public Vector3 BaseLocalScale { get { return m_baseLocalScale; } }

        //! Follow the spline object the scene names, and keep the local scale the object starts with,
        //! for the spline's scale nodes to multiply.
        public virtual void Start()
        {
            if( m_spline == null )
                SplineGameObject = m_splineGameObject;
            m_baseLocalScale = transform.localScale;
        }

        //! Nothing to release here; subclasses release what they made for the evaluation.
        public virtual void OnDestroy()
        {
        }

        //! Move along the spline by this frame's distance, then place the object and run the nodes passed.
        void Update()
        {
            TALDEVANSpline spline = m_spline;
            if( spline == null || m_velocity == 0 || spline.Length <= 0 )
                return;

            float prevT = m_tVal;
            float t = prevT + m_velocity * Time.deltaTime / spline.Length;

            if( spline.IsLooped && (t > 1.0f || t < 0.0f) )
            {
                float wrappedT = t - (float)System.Math.Floor(t);
                float endT = (t > 1.0f) ? 1.0f : 0.0f;

                m_tVal = wrappedT;
                spline.Evaluate(this, m_tVal);

                // The nodes run up to the end passed, then on from the other end, so that none is
                // taken as passed backwards across the whole spline.
                m_tVal = endT;
                spline.EvaluateNodes(this, prevT);

                if( m_spline == spline )
                {
                    m_tVal = wrappedT;
                    spline.EvaluateNodes(this, 1.0f - endT);
                }
                return;
            }

            // An open spline stops at its ends.
            t = Mathf.Clamp01(t);
            m_tVal = t;
            spline.Evaluate(this, m_tVal);
            spline.EvaluateNodes(this, prevT);

            // The end is reported once, on the frame it is reached, unless a branch node moved the
            // evaluator onto another spline.
            if( !spline.IsLooped && t != prevT && (t == 1.0f || t == 0.0f) && m_spline == spline )
                SendMessage("SplineEvalFinish", spline, SendMessageOptions.DontRequireReceiver);
        }
    }
}
