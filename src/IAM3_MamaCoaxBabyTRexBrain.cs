/*
 * Maps mama signals to animator triggers, with one subscription each in Start and a matching
 * removal in OnDestroy. A spline reset returns the animator to its default state.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class IAM3_MamaCoaxBabyTRexBrain : MonoBehaviour 
{
	private Animator m_animator;
	private void Start()
	{
		m_animator = GetComponent<Animator>();
		FenroRiaSignalManager.Instance.SubscribeToSignal("kMamaReactSad", OnReactSad);
		FenroRiaSignalManager.Instance.SubscribeToSignal("kMamaCoaxTRexBabies", OnCoax);
		FenroRiaSignalManager.Instance.SubscribeToSignal("kMamaReactHappy", OnReactHappy);
		FenroRiaSignalManager.Instance.SubscribeToSignal("kBabyTRexSplineReset", OnSplineReset);
		
	}
	
	private void OnDestroy()
	{
		FenroRiaSignalManager.Instance.UnsubscribeToSignal("kMamaReactSad", OnReactSad);
		FenroRiaSignalManager.Instance.UnsubscribeToSignal("kMamaCoaxTRexBabies", OnCoax);
		FenroRiaSignalManager.Instance.UnsubscribeToSignal("kMamaReactHappy", OnReactHappy);
		FenroRiaSignalManager.Instance.UnsubscribeToSignal("kBabyTRexSplineReset", OnSplineReset);
		
	}
	
	/// <summary>
	/// Clears any trigger not yet consumed. If two signals arrive in one frame, only the latest
	/// reaction plays.
	/// </summary>
	private void ResetTriggers()
	{
		m_animator.ResetTrigger("ReactSad");
		m_animator.ResetTrigger("Coax");
		m_animator.ResetTrigger("ReactHappy");
	}
	
	private void OnSplineReset()
	{
		if(m_animator != null)
		{
			// Rebind resets the animator's state and parameters, so a reset spline starts from the
			// default pose.
			m_animator.Rebind();
		}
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
