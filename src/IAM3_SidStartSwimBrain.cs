/*
 * Starts Sid swimming by setting the spline evaluator's Velocity to the Inspector speed when
 * "kStartSidSwim" arrives.
 */
using UnityEngine;
using DG.Tweening;
using VelvaLia.Spline;

public class IAM3_SidStartSwimBrain : MonoBehaviour 
{
	[SerializeField]
	private float m_speed;
	
	private TALDEVANSplineEval m_splineEval;
	
	private void Start ()
	{
		m_splineEval = GetComponent<TALDEVANSplineEval>();
		FenroRiaSignalManager.Instance.SubscribeToSignal("kStartSidSwim", OnStartSidSwim);
	}
	private void OnDestroy()
	{
		FenroRiaSignalManager.Instance.UnsubscribeToSignal("kStartSidSwim", OnStartSidSwim);
	}
	
	private void OnStartSidSwim()
	{
		// Without a TALDEVANSplineEval on the same object, the signal does nothing.
		if (m_splineEval != null)
		{
			m_splineEval.Velocity = m_speed;
		}
	}
}
