/*
 * Animation event handler that emits kMelonDropped. That signal shows the melon and starts the
 * dodo spline in the drop brains.
 */
using UnityEngine;

public class IAM3_MelonDrop_Brain : MonoBehaviour
{
	public GameObject spawnObject;

	public Transform spawnTransform;

	public float spawnDestroyTime;

	private void SpawnMelon(AnimationEvent triggerData)
	{
		FenroRiaSignalManager.Instance.EmitSignal("kMelonDropped");
	}
}
