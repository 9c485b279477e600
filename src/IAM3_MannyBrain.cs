/*
 * Plays the SidReact animation whenever kMannyReactSidOnFire is emitted. The trigger is cleared
 * first, so at most one trigger is pending.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class IAM3_MannyBrain : MonoBehaviour 
{
	private void Start()
	{
		FenroRiaSignalManager.Instance.SubscribeToSignal("kMannyReactSidOnFire", OnReactSidOnFire);
	}
	
	private void OnDestroy()
	{
		FenroRiaSignalManager.Instance.UnsubscribeToSignal("kMannyReactSidOnFire", OnReactSidOnFire);
	}
	
	private void OnReactSidOnFire()
	{
		GetComponent<Animator>().ResetTrigger("SidReact");
		GetComponent<Animator>().SetTrigger("SidReact");
	}
}
