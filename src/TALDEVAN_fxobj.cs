using UnityEngine;

/// <summary>
/// Places an effect so that its particles reach a target.
/// </summary>
public class TALDEVAN_fxobj : MonoBehaviour
{
	/// <summary>
	/// The farthest a particle of the object or its children travels: start speed times lifetime.
	/// </summary>
	public float GetLengthOfLongestParticle(GameObject obj)
	{
		float longest = 0f;
		foreach (ParticleSystem system in obj.GetComponentsInChildren<ParticleSystem>())
		{
			longest = System.Math.Max(longest, system.startSpeed * system.startLifetime);
		}
		return longest;
	}

	/// <summary>
	/// Puts this object the distance back from the target along its forward, so particles it sends
	/// forward that far reach the target.
	/// </summary>
	public void PlaceGameObject(Vector3 target, float distance)
	{
		transform.position = target - transform.forward * distance;
	}
}
