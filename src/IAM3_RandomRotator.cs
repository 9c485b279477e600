/*
 * Sets Target's local Z rotation at Awake to a random whole degree from 0 to 358; the integer
 * Random.Range excludes 359.
 */
using UnityEngine;

public class IAM3_RandomRotator : MonoBehaviour
{
	public Transform Target;

	private void Awake()
	{
		Target.localEulerAngles = new Vector3(0f, 0f, Random.Range(0, 359));
	}
}
