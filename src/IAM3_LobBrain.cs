/*
 * On Start, finds the prop and its locators by name and hands the locators to the prop's lob
 * generator. Grab then attaches the prop to the start locator, and Lob releases it and has the
 * generator launch it.
 */
using UnityEngine;
using System.Collections.Generic;
using VelvaLia.Spline;

public class IAM3_LobBrain : MonoBehaviour 
{
	[SerializeField]
	private string m_propName;
	[SerializeField]
	private string m_startLocatorName;
	[SerializeField]
	private List<string> m_endLocatorNames;
	
	private GameObject m_prop;
	private GameObject m_startLocator;
	private List<GameObject> m_endLocators = new List<GameObject>();
	
	private TALDEVANSplineLobGenerator m_lobGenerator = null;
	
	private void Start()
	{
		m_prop = GameObject.Find(m_propName);
		m_startLocator = GameObject.Find(m_startLocatorName);
		for(int i = 0; i < m_endLocatorNames.Count; i++)
		{
			GameObject end = GameObject.Find(m_endLocatorNames[i]);
			if(end != null)
			{
				// End locators whose names are not found are dropped, so the generator receives
				// only the ones that exist.
				m_endLocators.Add(end);
			}
		}
		
		if(m_prop != null)
		{
			m_lobGenerator = m_prop.GetComponent<TALDEVANSplineLobGenerator>();
			if(m_lobGenerator != null)
			{
				m_lobGenerator.StartLocator = m_startLocator;
				m_lobGenerator.EndLocators = m_endLocators;
			}
		}
	}
	
	private void Grab()
	{
		if(m_prop != null)
		{
			// The prop is zeroed under the locator, so it sits exactly at the hand.
			m_prop.transform.SetParent(m_startLocator.transform);
			m_prop.transform.localPosition = Vector3.zero;           
		}
	}
	
	private void Lob()
	{
		if(m_prop != null && m_lobGenerator != null)
		{
			// Keeping the world position means the lob starts from where the hand held the prop.
			m_prop.transform.SetParent(null, true);
			m_lobGenerator.GenerateLob();
		}
	}
}
