/*
 * Each frame measures how far the forward direction turned since the previous frame and signs it
 * by the side it turned toward. It then maps that angle onto the SwimDirection animator float.
 */
using UnityEngine;

public class IAM3_SwinBrain : MonoBehaviour
{
	public float m_maxTurnAngle;

	private Animator m_anim;

	private Transform m_trans;

	private Vector3 m_prevForward;

	private Vector3 m_prevRight;

	private void Start()
	{
		m_anim = GetComponent<Animator>();
		m_trans = GetComponent<Transform>();
		m_prevForward = m_trans.forward;
		m_prevRight = m_trans.right;
	}

	private void Update()
	{
		float turnAngle = Vector3.Angle(m_prevForward, m_trans.forward) * Mathf.Sign(Vector3.Dot(m_trans.forward, m_prevRight));
		// Maps -m_maxTurnAngle to +m_maxTurnAngle onto 0 to 1, with 0.5 meaning straight. For
		// example, a max of 10 and a 5-degree turn toward the previous right gives 0.75; larger
		// turns fall outside 0 to 1.
		float value = (turnAngle + m_maxTurnAngle) / (2f * m_maxTurnAngle);
		m_anim.SetFloat("SwimDirection", value);
		m_prevForward = m_trans.forward;
		m_prevRight = m_trans.right;
	}
}
