/*
 * Makes this object's Animator fire DoJump 1 to 1.25 seconds after kFireSpitWad is emitted. The
 * random jitter staggers several dodos reacting to the same signal.
 */
using UnityEngine;

public class IAM3_DodoReactToSpitWad : MonoBehaviour
{
	private void Start()
	{
		FenroRiaSignalManager.Instance.SubscribeToSignal("kFireSpitWad", ReactToSpitWad);
	}

	private void OnDestroy()
	{
		FenroRiaSignalManager.Instance.UnsubscribeToSignal("kFireSpitWad", ReactToSpitWad);
	}

	private void ReactToSpitWad()
	{
		float seconds = 1f;
		float jitter = Random.Range(0f, 0.25f);
		Invoke("JumpDoIt", seconds + jitter);
	}

	private void JumpDoIt()
	{
		GetComponent<Animator>().SetTrigger("DoJump");
	}
}
