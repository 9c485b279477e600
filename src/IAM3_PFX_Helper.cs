/*
 * Animation event handlers that act only when the event's string parameter equals this object's
 * name, so an event can target one helper among several receivers. The event's object parameter is
 * the effect prefab. One-shots go through TALDEVAN_fx at this transform. The continuous effect is
 * instantiated as a child and kept until a matching stop event destroys it.
 */
using UnityEngine;

public class IAM3_PFX_Helper : MonoBehaviour
{
	private GameObject continousPFX;

	private void PlayOneShotPFX_Helper(AnimationEvent eventInfo)
	{
		if (gameObject.name == eventInfo.stringParameter)
		{
			TALDEVAN_fx.OneShot(eventInfo.objectReferenceParameter as GameObject, transform.position, transform.rotation.eulerAngles);
		}
	}

	private void PlayOneShotPFX_HelperParent(AnimationEvent eventInfo)
	{
		if (gameObject.name == eventInfo.stringParameter)
		{
			TALDEVAN_fx.OneShotParent(transform, eventInfo.objectReferenceParameter as GameObject, transform.position, transform.rotation.eulerAngles);
		}
	}

	private void StartContinousPFX_Helper(AnimationEvent eventInfo)
	{
		if (gameObject.name == eventInfo.stringParameter)
		{
			continousPFX = Object.Instantiate(eventInfo.objectReferenceParameter as GameObject);
			continousPFX.transform.parent = transform;
			continousPFX.transform.localPosition = Vector3.zero;
			// World rotation, not local, is reset, so the effect starts unrotated regardless of
			// how this object is turned.
			continousPFX.transform.rotation = Quaternion.identity;
		}
	}

	private void StopContinousPFX_Helper(AnimationEvent eventInfo)
	{
		if (gameObject.name == eventInfo.stringParameter)
		{
			Object.Destroy(continousPFX);
		}
	}
}
