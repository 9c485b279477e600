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
		float num = Random.Range(0f, 0.25f);
		Invoke("JumpDoIt", seconds + num);
	}

	private void JumpDoIt()
	{
		Animator component = GetComponent<Animator>();
		component.SetTrigger("DoJump");
	}
}
