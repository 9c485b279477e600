/*
 * Emits kSidBreakingIceBitten, which makes IAM3_MaelCret_BI_Brain play its bite.
 */
using UnityEngine;

public class IAM3_Sid_BI_Brain : MonoBehaviour
{
	private void EmitBittenSignal()
	{
		FenroRiaSignalManager.Instance.EmitSignal("kSidBreakingIceBitten");
	}
}
