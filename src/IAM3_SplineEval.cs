/*
 * Gives the base spline evaluator its SplineGameObject before it starts. It prefers a fresh
 * instance of m_splinePrefab, then the first object carrying m_splineTagName; with neither set,
 * the serialized value stays. A spline created from the prefab is exterminated along with this
 * component. SetSplineY moves the spline's local Y to a command's float value.
 */
using VelvaLia.Spline;
using VelvaLia.Util.Impl;
using UnityEngine;

public class IAM3_SplineEval : TALDEVANSplineEval
{
	public string m_splineTagName;

	public GameObject m_splinePrefab;

	public override void Start()
	{
		if (m_splinePrefab != null)
		{
			SplineGameObject = Object.Instantiate(m_splinePrefab);
		}
		else if (!string.IsNullOrEmpty(m_splineTagName))
		{
			SplineGameObject = GameObject.FindGameObjectWithTag(m_splineTagName);
		}
		// The spline source is assigned before base.Start runs.
		base.Start();
	}

	public override void OnDestroy()
	{
		base.OnDestroy();
		// Only a spline instantiated from m_splinePrefab is removed here. A tag-found spline is
		// left in the scene.
		if (m_splinePrefab != null && Spline != null)
		{
			TALDEVANGameObject.Exterminate(Spline.gameObject, 0f);
		}
	}

	public void SetSplineY(TALDEVANSplineCmd cmd)
	{
		Spline.transform.localPosition = new Vector3(Spline.transform.localPosition.x, cmd.fValue, Spline.transform.localPosition.z);
	}
}
