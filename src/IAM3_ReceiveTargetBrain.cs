/*
 * On ReceiveTarget, spawns an optional particle effect, fires an optional animator trigger, and
 * plays a sound. The sound is the configured one, sent through SendMessage, or else a random
 * generic collect sound.
 */
using UnityEngine;

public class IAM3_ReceiveTargetBrain : MonoBehaviour 
{
	[SerializeField]
	private GameObject m_pfxPrefab;
	[SerializeField]
	private GameObject m_pfxLoc;
	[SerializeField]
	private string m_animTrigger;
	[SerializeField]
	private string m_soundId;
	[SerializeField]
	private bool m_soundIsRanged;
	
	private void ReceiveTarget()
	{
		//Play our effects! cuz they are things we do!
		if(m_pfxPrefab != null)
		{
			GameObject newObj = null;
			if(m_pfxLoc != null)
			{
				newObj = Instantiate(m_pfxPrefab, m_pfxLoc.transform.position, m_pfxLoc.transform.rotation) as GameObject;
			}
			else
			{
				newObj = Instantiate(m_pfxPrefab, transform.position, transform.rotation) as GameObject;
			}
			if(newObj != null)
			{
				ParticleSystem pS = newObj.GetComponentInChildren<ParticleSystem>();
				// The prefab must contain a ParticleSystem. The copy lives twice its duration, so
				// a 1.5 second system is destroyed after 3 seconds.
				float lifeTime = pS.duration * 2f;
				VelvaLia.Util.Impl.TALDEVANGameObject.Exterminate(newObj, lifeTime);
			}
		}
		
		//do our animation.
		if(!string.IsNullOrEmpty(m_animTrigger))
		{
			Animator animator = GetComponent<Animator>();
			if(animator != null)
			{
				animator.SetTrigger(m_animTrigger);
			}
		}
		
		//Add whatever sound we want.
		if(!string.IsNullOrEmpty(m_soundId))
		{
			if(m_soundIsRanged)
			{
				// SendMessage lets a sound component on this object play the clip; if none exists,
				// nothing happens.
				SendMessage("PlayRandomRangeSFX", m_soundId,SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				SendMessage("PlaySFX", m_soundId,SendMessageOptions.DontRequireReceiver);
			}
		}
		else
		{
			// The integer Range excludes 3, so the suffix is 01 or 02.
			int sample = UnityEngine.Random.Range(1, 3);
			string s = "IAM3_SFX_Collect_Generic_0"+ sample;
			SVEngineNotifications.RaiseSound(s, false, false);   
		}
	}
}
