/*
 * Plays Sid's reactions in the baby T-Rex scene: each of three signals sets one Animator trigger,
 * "ReactSad", "Coax" or "ReactHappy", after ResetTriggers clears all three.
 */
using UnityEngine;
using DG.Tweening;

[RequireComponent(typeof(Animator))]
public class IAM3_SidCoaxBabyTRexBrain : MonoBehaviour 
{	
	private Animator m_animator;

	private void Start()
	{	
		m_animator = GetComponent<Animator>();
		FenroRiaSignalManager.Instance.SubscribeToSignal("kSidReactSad",OnReactSad);
		FenroRiaSignalManager.Instance.SubscribeToSignal("kSidCoaxTRexBabies",OnCoax);
		FenroRiaSignalManager.Instance.SubscribeToSignal("kSidReactHappy",OnReactHappy);
		FenroRiaSignalManager.Instance.SubscribeToSignal("kBabyTRexSplineReset",OnSplineReset);
	}

	private void OnDestroy() 
	{
		FenroRiaSignalManager.Instance.UnsubscribeToSignal("kSidReactSad",OnReactSad);
		FenroRiaSignalManager.Instance.UnsubscribeToSignal("kSidCoaxTRexBabies",OnCoax);
		FenroRiaSignalManager.Instance.UnsubscribeToSignal("kSidReactHappy",OnReactHappy);
		FenroRiaSignalManager.Instance.UnsubscribeToSignal("kBabyTRexSplineReset",OnSplineReset);
	}

	/// <summary>
	/// Clearing pending triggers stops an unconsumed older reaction from firing after a newer one,
	/// so only the latest request stays set.
	/// </summary>
	private void ResetTriggers()
	{
		m_animator.ResetTrigger("ReactSad");
		m_animator.ResetTrigger("Coax");
		m_animator.ResetTrigger("ReactHappy");

	}

	private void OnSplineReset()
	{
	}
	
	private void OnReactSad()
	{
		ResetTriggers();
		m_animator.SetTrigger("ReactSad");
	}
	
	private void OnCoax()
	{
		ResetTriggers();
		m_animator.SetTrigger("Coax");
	}
	
	private void OnReactHappy()
	{
		ResetTriggers();
		m_animator.SetTrigger("ReactHappy");
	}
	
}
