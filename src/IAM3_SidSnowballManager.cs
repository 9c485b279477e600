/*
 * Shows a snowball object on "kSidSnowballStart". On "kSidSnowballHit" it spawns a hit effect at
 * its current position and rotation, then hides again. The subscriptions stay in place while the
 * object is hidden.
 */
using UnityEngine;
using DG.Tweening;

public class IAM3_SidSnowballManager : MonoBehaviour 
{	
	[SerializeField]
	private GameObject m_snowballHitFxPrefab;

	private void Start()
	{	
		FenroRiaSignalManager.Instance.SubscribeToSignal("kSidSnowballHit",OnSnowballHit);
		FenroRiaSignalManager.Instance.SubscribeToSignal("kSidSnowballStart",OnSnowballStart);
	}

	private void OnDestroy() 
	{
		FenroRiaSignalManager.Instance.UnsubscribeToSignal("kSidSnowballHit",OnSnowballHit);
		FenroRiaSignalManager.Instance.UnsubscribeToSignal("kSidSnowballStart",OnSnowballStart);
	}

	private void OnSnowballHit()
	{
		//spawn a fx

		if (m_snowballHitFxPrefab != null)
		{
			GameObject fx = Instantiate(m_snowballHitFxPrefab, transform.position, transform.rotation) as GameObject ;
			if (fx != null)
			{
				// The effect is not tracked here; its lifetime is left to Exterminate.
				VelvaLia.Util.Impl.TALDEVANGameObject.Exterminate(fx, 4);
			}
		}

		gameObject.SetActive(false);
	}	

	private void OnSnowballStart()
	{
		gameObject.SetActive(true);
	}	
}
