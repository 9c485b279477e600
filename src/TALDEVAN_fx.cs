using UnityEngine;

/// <summary>
/// Plays one-shot effects: an instance of the effect prefab that removes itself when done.
/// </summary>
public static class TALDEVAN_fx
{
	public static void OneShot(GameObject prefab, Vector3 position, Vector3 euler)
	{
		Play(Object.Instantiate(prefab, position, Quaternion.Euler(euler)) as GameObject);
	}

	/// <summary>
	/// As OneShot, with the instance put under the parent at the same world pose.
	/// </summary>
	public static void OneShotParent(Transform parent, GameObject prefab, Vector3 position, Vector3 euler)
	{
		GameObject instance = Object.Instantiate(prefab, position, Quaternion.Euler(euler)) as GameObject;
		instance.transform.parent = parent;
		Play(instance);
	}

	/// <summary>
	/// Plays every particle system of the instance and removes it once the longest has run.
	/// </summary>
	private static void Play(GameObject instance)
	{
		float longest = 0f;
		foreach (ParticleSystem system in instance.GetComponentsInChildren<ParticleSystem>())
		{
			system.Play();
			longest = System.Math.Max(longest, system.duration);
		}
		Object.Destroy(instance, longest);
	}
}
