using UnityEngine;

public class IAM3_EggDrop_Brain : MonoBehaviour
{
	public GameObject spawnObject;

	public Transform spawnTransform;

	public float spawnDestroyTime;

	private void SpawnTurtle(AnimationEvent triggerData)
	{
		GameObject gameObject = Object.Instantiate(spawnObject);
		gameObject.transform.SetParent(spawnTransform, false);
		Object.Destroy(gameObject, spawnDestroyTime);
	}
}
