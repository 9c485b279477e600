using UnityEngine;

namespace VelvaLia.Spline
{
    // Placeholder: issue 4 gives it its behaviour.
    public class TALDEVANSplineEval : MonoBehaviour
    {
        public GameObject SplineGameObject { get { throw new System.NotImplementedException("issue 4"); } set { throw new System.NotImplementedException("issue 4"); } }
        protected TALDEVANSpline Spline { get { throw new System.NotImplementedException("issue 4"); } }
        public float tVal { get { throw new System.NotImplementedException("issue 4"); } }
        public float Velocity { get { throw new System.NotImplementedException("issue 4"); } set { throw new System.NotImplementedException("issue 4"); } }
        public bool UseGlobalPosition { get { throw new System.NotImplementedException("issue 4"); } }
        public bool ApplyBank { get { throw new System.NotImplementedException("issue 4"); } }
        public bool UseSplineRotation { get { throw new System.NotImplementedException("issue 4"); } }
        public bool ApplyPitch { get { throw new System.NotImplementedException("issue 4"); } }
        public bool ApplyHeading { get { throw new System.NotImplementedException("issue 4"); } }
        public bool ApplyRoll { get { throw new System.NotImplementedException("issue 4"); } }
        public bool SmoothRotation { get { throw new System.NotImplementedException("issue 4"); } }
        public bool UseGlobalRotation { get { throw new System.NotImplementedException("issue 4"); } }
        public float RotationSmoother { get { throw new System.NotImplementedException("issue 4"); } }
        public Vector3 BaseLocalScale { get { throw new System.NotImplementedException("issue 4"); } }
        public virtual void Start() { throw new System.NotImplementedException("issue 4"); }
        public virtual void OnDestroy() { throw new System.NotImplementedException("issue 4"); }
    }
}
