/*
 * Hides this object when the win dialog signal arrives: the sound component sits on this
 * GameObject, so deactivating its GameObject deactivates this object.
 */
using UnityEngine;

public class IAM3_GenericScratBrain : MonoBehaviour
{
	
	void Start ()
	{
		FenroRiaSignalManager.Instance.SubscribeToSignal("kOnWinDialog", OnWinDialog);
	}
	
	void OnDestroy()
	{
		FenroRiaSignalManager.Instance.UnsubscribeToSignal("kOnWinDialog", OnWinDialog);	
	}
	
	void OnWinDialog()
	{
		IAM3_SoundScript sound = GetComponent<IAM3_SoundScript> ();
		if(sound != null)
		{
			sound.gameObject.SetActive(false);
		}
	}
}
