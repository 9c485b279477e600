/*
 * When hit, plays the branch's hit animation and, 0.25 seconds later, signals Sid to cower. It
 * does not signal again until kSidCowerComplete clears the flag. Turning on m_test in the
 * inspector fires one hit.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class IAM3_LodgePoleSnowBranch : MonoBehaviour 
{
	[SerializeField]
	private GameObject m_snowfallPfxPrefab;
	[SerializeField]
	private GameObject m_snowfallLoc;
	
	[SerializeField]
	private bool m_test;
	
	private bool m_sidInCower;
	private float m_triggerSidCowerTimer;

	private void Start()
	{
		FenroRiaSignalManager.Instance.SubscribeToSignal("kSidCowerComplete", OnSidCowerComplete);	
	}
	
	private void OnDestroy()
	{
		FenroRiaSignalManager.Instance.UnsubscribeToSignal("kSidCowerComplete", OnSidCowerComplete);	
	}

	private void Update()
	{
		if(m_test)
		{
			m_test = false;
			ReceiveTarget();
		}
		else if(m_triggerSidCowerTimer > 0)
		{
			m_triggerSidCowerTimer -= Time.deltaTime;
			// m_sidInCower stops repeat hits from emitting again until the cower-complete signal
			// arrives.
			if(m_triggerSidCowerTimer <= 0 && !m_sidInCower)
			{
				FenroRiaSignalManager.Instance.EmitSignal("kTriggerSidCowerImmediate");
				m_sidInCower = true;
			}
		}
	}
	
	private void ReceiveTarget()
	{
		this.GetComponent<Animator>().SetTrigger("Branch_Hit");
		
		// A hit during a countdown does not restart it, so repeated hits cannot push back the
		// cower.
		if(m_triggerSidCowerTimer <= 0)
		{
			//Wait for the snow to start falling.
			m_triggerSidCowerTimer = 0.25f;
		}
	}
	
	private void OnSidCowerComplete()
	{
		m_sidInCower = false;
	}
}
