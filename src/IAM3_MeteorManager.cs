/*
 * Registers each meteor prefab with the pool manager, then spawns a random meteor at a random
 * spawn point every minimumSpawnTime to maximumSpawnTime seconds. The spawning is a
 * self-rescheduling Invoke whose first call comes 0.5 to 2 seconds after Start. On destroy it ends
 * that chain and repools the live meteors of each prefab.
 */
using System.Collections.Generic;
using VelvaLia.Util.Impl;
using UnityEngine;

public class IAM3_MeteorManager : MonoBehaviour
{
	public List<Transform> spawnPoints = new List<Transform>();

	public List<GameObject> meteors = new List<GameObject>();

	public float minimumSpawnTime = 3f;

	public float maximumSpawnTime = 6f;

	public Vector3 travelVector = new Vector3(0.2f, 1f, 0f);

	private void Start()
	{
		TALDEVANPoolableManager manager = SVGlobals.GetManager<TALDEVANPoolableManager>();
		foreach (GameObject meteor in meteors)
		{
			manager.AddPoolablePrefab(meteor);
		}
		Invoke("SpawnMeteor", Random.Range(0.5f, 2f));
	}

	private void OnDestroy()
	{
		// Stops the SpawnMeteor chain that Start began and each spawn re-arms.
		CancelInvoke("SpawnMeteor");
		TALDEVANPoolableManager manager = SVGlobals.GetManager<TALDEVANPoolableManager>();
		// Only this path null-checks the pool manager, so repooling is skipped when the manager
		// can't be found.
		if (manager != null)
		{
			foreach (GameObject meteor in meteors)
			{
				manager.RepoolAllLiveObjectsOfType(meteor);
			}
		}
	}

	private void SpawnMeteor()
	{
		GameObject meteor = SVGlobals.GetManager<TALDEVANPoolableManager>().Get(meteors[Random.Range(0, meteors.Count)]);
		meteor.GetComponent<IAM3_Meteor>().travelVector = travelVector;
		int index = Random.Range(0, spawnPoints.Count);
		// The meteor is parented first, keeping its world pose, and only then placed in world
		// space. That way it lands exactly on the spawn point whatever this object's transform is.
		meteor.transform.SetParent(transform);
		meteor.transform.position = spawnPoints[index].transform.position;
		Invoke("SpawnMeteor", Random.Range(minimumSpawnTime, maximumSpawnTime));
	}
}
