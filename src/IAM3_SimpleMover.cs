/*
 * Moves this object along its own forward axis at speed units per second once Run is called. Until
 * then it stays still.
 */
using UnityEngine;

public class IAM3_SimpleMover : MonoBehaviour
{
	public float speed;

	private bool isRunning;

	private void Start()
	{
		isRunning = false;
	}

	private void Update()
	{
		if (isRunning)
		{
			transform.position += transform.forward * Time.deltaTime * speed;
		}
	}

	private void Run()
	{
		isRunning = true;
	}
}
