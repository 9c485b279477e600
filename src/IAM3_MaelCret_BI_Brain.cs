/*
 * Fires the BiteA trigger on this object's Animator whenever kSidBreakingIceBitten is emitted,
 * which IAM3_Sid_BI_Brain does.
 */
using UnityEngine;

public class IAM3_MaelCret_BI_Brain : MonoBehaviour
{
	private void Start()
	{
		FenroRiaSignalManager.Instance.SubscribeToSignal("kSidBreakingIceBitten", Bite);
	}

	private void OnDestroy()
	{
		FenroRiaSignalManager.Instance.UnsubscribeToSignal("kSidBreakingIceBitten", Bite);
	}

	private void Bite()
	{
		GetComponent<Animator>().SetTrigger("BiteA");
	}
}
