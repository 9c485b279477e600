/*
 * Makes Sid cower when either cower signal arrives, by setting "Scared" or "Scared_Immediate" on
 * the Animator.
 */
using UnityEngine;
using DG.Tweening;
using VelvaLia.Spline;

[RequireComponent(typeof(Animator))]
public class IAM3_SidSnowfallBrain : MonoBehaviour 
{
	private void Start ()
	{
		FenroRiaSignalManager.Instance.SubscribeToSignal("kTriggerSidCower",OnSidCower);
		FenroRiaSignalManager.Instance.SubscribeToSignal("kTriggerSidCowerImmediate", OnSidCowerImmediate);

	}

	private void OnDestroy()
	{
		FenroRiaSignalManager.Instance.UnsubscribeToSignal("kTriggerSidCower",OnSidCower);
		FenroRiaSignalManager.Instance.UnsubscribeToSignal("kTriggerSidCowerImmediate", OnSidCowerImmediate);
	}
	private void OnSidCower()
	{
		// The Animator is looked up on each call; RequireComponent guarantees the object has one.
		GetComponent<Animator>().SetTrigger("Scared");
	}

	private void OnSidCowerImmediate()
	{
		GetComponent<Animator>().SetTrigger("Scared_Immediate");
	}
}
