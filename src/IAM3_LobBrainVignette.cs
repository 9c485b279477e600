/*
 * Does the same lob setup as a Start-based version, but the name lookup happens lazily on the
 * first Grab. While the prop is held, Update copies the start locator's position onto the prop
 * every frame instead of parenting it.
 */
using UnityEngine;
using System.Collections.Generic;
using VelvaLia.Spline;

public class IAM3_LobBrainVignette : MonoBehaviour
{
    [SerializeField]
    private string m_propName;
    [SerializeField]
    private string m_startLocatorName;
    [SerializeField]
    private List<string> m_endLocatorNames;

    private bool m_inHand;
    private GameObject m_prop;
    private GameObject m_startLocator;
    private List<GameObject> m_endLocators = new List<GameObject>();
    private TALDEVANSplineLobGenerator m_lobGenerator = null;

    private void Initialize()
    {
        m_prop = GameObject.Find(m_propName);
        m_startLocator = GameObject.Find(m_startLocatorName);
        // Clearing first lets Initialize run again without duplicating locators in the list the
        // generator shares.
        m_endLocators.Clear();
        for (int i = 0; i < m_endLocatorNames.Count; i++)
        {
            GameObject end = GameObject.Find(m_endLocatorNames[i]);
            if (end != null)
            {
                m_endLocators.Add(end);
            }
        }

        if (m_prop != null)
        {
            m_lobGenerator = m_prop.GetComponent<TALDEVANSplineLobGenerator>();
            if (m_lobGenerator != null)
            {
                m_lobGenerator.StartLocator = m_startLocator;
                m_lobGenerator.EndLocators = m_endLocators;
            }
        }
    }

    private void Update()
    {
        if (m_inHand)
        {
            // Only the position follows the hand; the prop's rotation is left unchanged.
            m_prop.transform.position = m_startLocator.transform.position;
        }
    }

    private void Grab()
    {
        // While the prop is still missing, each Grab repeats the name lookup.
        if (m_prop == null)
        {
            Initialize();
        }

        if (m_prop != null)
        {
            // m_inHand is set only when the prop was found, so Update never runs with a null prop.
            m_inHand = true;
        }
    }

    private void Lob()
    {
        if (m_prop != null && m_lobGenerator != null)
        {
            // This flag is cleared before the lob starts, so Update stops pinning the prop to the
            // hand.
            m_inHand = false;
            m_lobGenerator.GenerateLob();
        }
    }
}
