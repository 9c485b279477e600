/*
 * Starts the sibling IAM3_SplineEval moving by setting its Velocity to splineSpeed when
 * kMelonDropped is emitted.
 */
using UnityEngine;

public class IAM3_Dodo_Drop_Brain : MonoBehaviour
{
	public float splineSpeed;

	private IAM3_SplineEval m_splineEval;

	private void Start()
	{
		m_splineEval = GetComponent<IAM3_SplineEval>();
		FenroRiaSignalManager.Instance.SubscribeToSignal("kMelonDropped", HandleMelonDropped);
	}

	private void Update()
	{
	}

	private void OnDestroy()
	{
		FenroRiaSignalManager.Instance.UnsubscribeToSignal("kMelonDropped", HandleMelonDropped);
	}

	private void HandleMelonDropped()
	{
		m_splineEval.Velocity = splineSpeed;
	}
}
