/*
 * Animation event handler. It instantiates spawnObject under spawnTransform, keeping the prefab's
 * local pose, and destroys the copy spawnDestroyTime seconds later.
 */
using UnityEngine;

public class IAM3_EggDrop_Brain : MonoBehaviour
{
	public GameObject spawnObject;

	public Transform spawnTransform;

	public float spawnDestroyTime;

	private void SpawnTurtle(AnimationEvent triggerData)
	{
		GameObject spawned = Object.Instantiate(spawnObject);
		spawned.transform.SetParent(spawnTransform, false);
		Object.Destroy(spawned, spawnDestroyTime);
	}
}
