using UnityEngine;

namespace VelvaLia.Spline
{
    // Placeholder: issue 4 gives it its behaviour.
    public class TALDEVANSplineBranchNode : MonoBehaviour
    {
        public float tVal { get { throw new System.NotImplementedException("issue 4"); } set { throw new System.NotImplementedException("issue 4"); } }
        public void SetStartTValue(float t) { throw new System.NotImplementedException("issue 4"); }
        public System.Collections.Generic.List<TALDEVANSpline> Branches { get { throw new System.NotImplementedException("issue 4"); } }
        public void RemoveBranch(TALDEVANSpline spline) { throw new System.NotImplementedException("issue 4"); }
        public void Evaluate(TALDEVANSplineEval evaluator, float prevT, float curT) { throw new System.NotImplementedException("issue 4"); }
    }
}
