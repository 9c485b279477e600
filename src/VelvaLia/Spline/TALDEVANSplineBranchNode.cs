using System.Collections.Generic;
using UnityEngine;

namespace VelvaLia.Spline
{
    /// <summary>
    /// A node where an evaluator leaves its spline for one of the branch splines, which hang under the
    /// node. It hangs under the spline's branch node root.
    /// </summary>
    public class TALDEVANSplineBranchNode : MonoBehaviour
    {
        //! Place of the node along the spline, 0..1.
        [SerializeField]
        float m_tVal = 0;
        //! Place of the node along the spline, 0..1.
        public float tVal
        {
            get { return m_tVal; }
        }

        //! Splines an evaluator may continue on.
        [SerializeField]
        List<TALDEVANSpline> m_branches = new List<TALDEVANSpline>();
        //! Splines an evaluator may continue on.
        public List<TALDEVANSpline> Branches
        {
            get { return m_branches; }
        }

        //! Place the node at t along the spline.
        public void SetStartTValue(float t)
        {
            m_tVal = t;
        }

        //! Remove a branch, as a branch spline does when it is destroyed.
        public void RemoveBranch(TALDEVANSpline spline)
        {
            m_branches.Remove(spline);
        }

        /// <summary>
        /// When the evaluator went past this node, either way, between prevT and curT, it continues on
        /// a randomly chosen branch from the branch's start. An evaluator that already left the node's
        /// spline in this step (another branch node took it) is left alone.
        /// </summary>
        public void Evaluate(TALDEVANSplineEval evaluator, float prevT, float curT)
        {
            if( m_branches.Count == 0 || evaluator.SplineGameObject != transform.parent.parent.gameObject )
                return;

            if( TALDEVANSplineMath.Passed(prevT, curT, m_tVal) )
            {
                evaluator.SplineGameObject = m_branches[Random.Range(0, m_branches.Count)].gameObject;
                evaluator.tVal = 0.0f;
            }
        }
    }
}
