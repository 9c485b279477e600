using System.Collections.Generic;
using UnityEngine;

namespace VelvaLia.Spline
{
    /// <summary>
    /// Sits on a prop and throws it: GenerateLob builds an arc spline from the prop to one of the end
    /// locators and makes the prop follow it; on arrival that locator receives the prop
    /// (ReceiveTarget is sent to it by name).
    /// </summary>
    public class TALDEVANSplineLobGenerator : MonoBehaviour
    {
        //! Height of the arc's top above the middle of the throw, as a share of the throw's length.
        [SerializeField]
        float m_arcHeight = 0.5f;
        //! Seconds the prop takes to fly the arc.
        [SerializeField]
        float m_flightTime = 1.0f;

        //! Locator the prop is thrown from (the hand).
        [SerializeField]
        GameObject m_startLocator;
        //! Locator the prop is thrown from (the hand).
        public GameObject StartLocator
        {
            get { return m_startLocator; }
            set { m_startLocator = value; }
        }

        //! Locators one of which catches the prop.
        [SerializeField]
        List<GameObject> m_endLocators = new List<GameObject>();
        //! Locators one of which catches the prop.
        public List<GameObject> EndLocators
        {
            get { return m_endLocators; }
            set { m_endLocators = value; }
        }

        //! Arc being flown, and the locator it leads to.
        TALDEVANSpline m_lobSpline;
        GameObject m_target;

        /// <summary>
        /// Pick one end locator at random, build an arc from the prop's position through a point above
        /// the middle to it, and make the prop follow the arc from its start. Nothing happens without
        /// end locators. A lob still in flight is dropped for the new one.
        /// </summary>
        public void GenerateLob()
        {
            if( m_endLocators.Count == 0 )
                return;

            if( m_lobSpline != null )
                Destroy(m_lobSpline.gameObject);

            m_target = m_endLocators[Random.Range(0, m_endLocators.Count)];

            Vector3 from = transform.position;
            Vector3 to = m_target.transform.position;
            Vector3 top = (from + to) * 0.5f + Vector3.up * (Vector3.Distance(from, to) * m_arcHeight);

            m_lobSpline = new GameObject(name + "_Lob").AddComponent<TALDEVANSpline>();
            m_lobSpline.AddPoint(from);
            m_lobSpline.AddPoint(top);
            m_lobSpline.AddPoint(to);

            TALDEVANSplineEval evaluator = GetComponent<TALDEVANSplineEval>();
            if( evaluator == null )
                evaluator = gameObject.AddComponent<TALDEVANSplineEval>();

            evaluator.SplineGameObject = m_lobSpline.gameObject;
            evaluator.tVal = 0.0f;
            evaluator.Velocity = m_lobSpline.Length / m_flightTime;
        }

        //! The evaluator reached the end of the arc: the target locator receives the prop.
        void SplineEvalFinish(TALDEVANSpline spline)
        {
            if( spline != m_lobSpline )
                return;

            m_target.SendMessage("ReceiveTarget", null, SendMessageOptions.DontRequireReceiver);

            Destroy(m_lobSpline.gameObject);
        }
    }
}
