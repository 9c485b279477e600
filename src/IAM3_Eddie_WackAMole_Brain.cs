/*
 * Loops forever. Each pass waits a random time between delay.x and delay.y, fires one of PopUp00,
 * PopUp01 or PopUp02 on the Animator, then moves this object to the local position and rotation of
 * a random spawn point found by name at Start.
 */
using System.Collections;
using UnityEngine;

public class IAM3_Eddie_WackAMole_Brain : MonoBehaviour
{
	public string[] spawnGameObjectNames;

	private Transform[] spawnPoints;

	public Vector2 delay;

	private Transform myTrans;

	private void Start()
	{
		spawnPoints = new Transform[spawnGameObjectNames.Length];
		ReloadSpawnPoints();
		myTrans = transform;
		StartCoroutine(PopUp());
	}

	private void Update()
	{
	}

	private void ReloadSpawnPoints()
	{
		for (int i = 0; i < spawnGameObjectNames.Length; i++)
		{
			// Each name must match an active object in the scene. GameObject.Find returns null
			// otherwise, and reading .transform then throws.
			spawnPoints[i] = GameObject.Find(spawnGameObjectNames[i]).transform;
		}
	}

	private IEnumerator PopUp()
	{
		while (true)
		{
			float waitTime = Random.Range(delay[0], delay[1]);
			yield return new WaitForSeconds(waitTime);
			// The integer overload of Random.Range excludes the upper bound, so randInt is 0, 1 or
			// 2.
			int randInt = Random.Range(0, 3);
			GetComponent<Animator>().SetTrigger("PopUp0" + randInt);
			int index = Random.Range(0, spawnPoints.Length);
			transform.localPosition = spawnPoints[index].localPosition;
			transform.localRotation = spawnPoints[index].localRotation;
		}
	}
}
