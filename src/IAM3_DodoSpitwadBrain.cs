/*
 * On each kDecideIfSpitWadIsFired, a 50% roll emits kFireSpitWad. Random.Range(0, 10) yields 0 to
 * 9, and 0 to 4 pass. A static lockout shared by all instances then blocks further shots for 10
 * seconds.
 */
using UnityEngine;

public class IAM3_DodoSpitwadBrain : MonoBehaviour
{
	private static bool s_lockoutSpitWad;
	private bool m_holdsLockout;

	private void Start()
	{
		FenroRiaSignalManager.Instance.SubscribeToSignal("kDecideIfSpitWadIsFired", DecideIfSpitwadFires);
	}

	private void OnDestroy()
	{
		FenroRiaSignalManager.Instance.UnsubscribeToSignal("kDecideIfSpitWadIsFired", DecideIfSpitwadFires);
		// The instance that set the lockout clears it when destroyed, because its pending Invoke
		// of ClearLockout won't run on a destroyed component.
		if (m_holdsLockout)
		{
			ClearLockout();
		}
	}

	private void DecideIfSpitwadFires()
	{
		if (!s_lockoutSpitWad && Random.Range(0, 10) < 5)
		{
			FenroRiaSignalManager.Instance.EmitSignal("kFireSpitWad");
			s_lockoutSpitWad = true;
			m_holdsLockout = true;
			Invoke("ClearLockout", 10f);
		}
	}

	private void ClearLockout()
	{
		s_lockoutSpitWad = false;
		m_holdsLockout = false;
	}
}
