using UnityEngine;

namespace VelvaLia.Spline
{
    // Placeholder: issue 4 gives it its behaviour.
    public class TALDEVANSplineBlendNode : MonoBehaviour
    {
        public float tVal { get { throw new System.NotImplementedException("issue 4"); } set { throw new System.NotImplementedException("issue 4"); } }
        public void SetStartTValue(float t) { throw new System.NotImplementedException("issue 4"); }
        public bool UsesRotation { get { throw new System.NotImplementedException("issue 4"); } set { throw new System.NotImplementedException("issue 4"); } }
        public bool UsesScale { get { throw new System.NotImplementedException("issue 4"); } set { throw new System.NotImplementedException("issue 4"); } }
        public float BlendInT { get { throw new System.NotImplementedException("issue 4"); } }
        public float BlendOutT { get { throw new System.NotImplementedException("issue 4"); } }
        public bool EvaluateRotation(float t, ref Quaternion rot) { throw new System.NotImplementedException("issue 4"); }
        public bool EvaluateScale(float t, ref Vector3 scale) { throw new System.NotImplementedException("issue 4"); }
    }
}
