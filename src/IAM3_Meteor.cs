/*
 * Pooled meteor. On each pool get it clears velocity and pushes along travelVector, with x
 * jittered by up to 0.1, scaled by a random speed. Update returns it to the pool four seconds
 * later. For example, travelVector (0.2, 1, 0), jitter 0.05 and speed 100 give a force of (25,
 * 100, 0).
 */
using VelvaLia.Util.Impl;
using UnityEngine;

public class IAM3_Meteor : TALDEVANPoolable_Generic
{
	public float minimumSpeed = 50f;

	public float maximumSpeed = 400f;

	public Vector3 travelVector = new Vector3(0.2f, 1f, 0f);

	private Rigidbody rb;

	private bool m_isOutOfPool;

	private float m_repoolTime;

	public override void OnPoolGet()
	{
		float speed = Random.Range(minimumSpeed, maximumSpeed);
		Vector3 force = travelVector;
		force.x += Random.Range(-0.1f, 0.1f);
		force *= speed;
		rb = GetComponent<Rigidbody>();
		// Velocity is zeroed before the push so momentum from the object's previous use doesn't
		// add to the new force.
		rb.velocity = new Vector3(0f, 0f, 0f);
		rb.AddForce(force);
		m_isOutOfPool = true;
		m_repoolTime = Time.time + 4f;
	}

	public override void OnRepool()
	{
		m_isOutOfPool = false;
	}

	private void Update()
	{
		// m_isOutOfPool stops a pooled, inactive copy from repooling again. It is cleared in
		// OnRepool.
		if (m_isOutOfPool && Time.time > m_repoolTime)
		{
			SVGlobals.GetManager<TALDEVANPoolableManager>().Repool(gameObject);
		}
	}
}
