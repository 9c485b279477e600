/*
 * Keeps this object hidden until kMelonDropped is emitted, then activates it.
 */
using UnityEngine;

public class IAM3_Dodo_Melon_Drop_Brain : MonoBehaviour
{
	private void Start()
	{
		FenroRiaSignalManager.Instance.SubscribeToSignal("kMelonDropped", HandleMelonDropped);
		// The object subscribes before it deactivates itself. OnDestroy, not OnDisable,
		// unsubscribes, so the handler stays registered while the object is inactive and can
		// reactivate it.
		gameObject.SetActive(false);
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
		gameObject.SetActive(true);
	}
}
