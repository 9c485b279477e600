using UnityEngine;

[System.Serializable]
public class AnimTimeTrigger
{
	public string m_trigger;

	public Vector2 m_delay;

	public float m_propWeight;
}

[System.Serializable]
public class MulitDimensionalAnimTimeTrigger
{
	public string m_categoryName;

	public AnimTimeTrigger[] m_triggers;
}

public class IAM3_SimpleRandomTimeTrigger : MonoBehaviour
{
	public MulitDimensionalAnimTimeTrigger[] m_triggerCategory;

	private string m_queuedTrigger;

	private Animator m_anim;

	private void Start()
	{
		m_anim = GetComponent<Animator>();
		ChooseTrigger(0);
	}

	private void Update()
	{
	}

	private void ChooseTrigger(int triggerTypeIdx)
	{
		float num = 0f;
		for (int i = 0; i < m_triggerCategory[triggerTypeIdx].m_triggers.Length; i++)
		{
			AnimTimeTrigger animTimeTrigger = m_triggerCategory[triggerTypeIdx].m_triggers[i];
			num += animTimeTrigger.m_propWeight;
		}
		float num2 = Random.Range(0f, num);
		float num3 = 0f;
		AnimTimeTrigger animTimeTrigger2 = null;
		for (int j = 0; j < m_triggerCategory[triggerTypeIdx].m_triggers.Length; j++)
		{
			AnimTimeTrigger animTimeTrigger3 = m_triggerCategory[triggerTypeIdx].m_triggers[j];
			if (num2 >= num3 && num2 < num3 + animTimeTrigger3.m_propWeight)
			{
				animTimeTrigger2 = animTimeTrigger3;
				break;
			}
			num3 += animTimeTrigger3.m_propWeight;
		}
		if (animTimeTrigger2 != null)
		{
			QueueTrigger(animTimeTrigger2);
		}
	}

	private void QueueTrigger(AnimTimeTrigger trig)
	{
		m_queuedTrigger = trig.m_trigger;
		Invoke("SendAnimTriggerHelper", Random.Range(trig.m_delay[0], trig.m_delay[1]));
	}

	private void SendAnimTriggerHelper()
	{
		m_anim.SetTrigger(m_queuedTrigger);
	}
}
