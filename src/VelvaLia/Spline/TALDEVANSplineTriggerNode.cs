using UnityEngine;

namespace VelvaLia.Spline
{
    // Placeholder: issue 4 gives it its behaviour.
    public class TALDEVANSplineTriggerNode : MonoBehaviour
    {
        public float tVal { get { throw new System.NotImplementedException("issue 4"); } set { throw new System.NotImplementedException("issue 4"); } }
        public void SetStartTValue(float t) { throw new System.NotImplementedException("issue 4"); }
        public System.Collections.Generic.List<TALDEVANSplineCmd> DelayedCommands { get { throw new System.NotImplementedException("issue 4"); } }
        public void Evaluate(TALDEVANSplineEval evaluator, float prevT, float curT) { throw new System.NotImplementedException("issue 4"); }
    }
}
