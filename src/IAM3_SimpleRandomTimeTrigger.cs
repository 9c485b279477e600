/*
 * At Start, picks one trigger from the first category by weighted random choice and fires it on
 * the Animator after a random delay between m_delay.x and m_delay.y. AnimTimeTrigger holds a
 * trigger name, a delay range and a weight, and categories group them under a name.
 */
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
		// Only category 0 is used; the others are never chosen from here.
		ChooseTrigger(0);
	}

	private void Update()
	{
	}

	private void ChooseTrigger(int triggerTypeIdx)
	{
		float totalWeight = 0f;
		for (int i = 0; i < m_triggerCategory[triggerTypeIdx].m_triggers.Length; i++)
		{
			totalWeight += m_triggerCategory[triggerTypeIdx].m_triggers[i].m_propWeight;
		}
		// Each trigger owns the slice [weightBefore, weightBefore + weight) of 0 to totalWeight.
		// For example, weights 1 and 3 give a total of 4, and a pick of 2.5 falls in [1, 4),
		// choosing the second trigger.
		float pick = Random.Range(0f, totalWeight);
		float weightBefore = 0f;
		AnimTimeTrigger chosen = null;
		for (int j = 0; j < m_triggerCategory[triggerTypeIdx].m_triggers.Length; j++)
		{
			AnimTimeTrigger trigger = m_triggerCategory[triggerTypeIdx].m_triggers[j];
			// A zero-weight entry has an empty slice and is never picked. With all weights zero,
			// or a pick equal to totalWeight, nothing is queued.
			if (pick >= weightBefore && pick < weightBefore + trigger.m_propWeight)
			{
				chosen = trigger;
				break;
			}
			weightBefore += trigger.m_propWeight;
		}
		if (chosen != null)
		{
			QueueTrigger(chosen);
		}
	}

	private void QueueTrigger(AnimTimeTrigger trig)
	{
		m_queuedTrigger = trig.m_trigger;
		// The name is stored in a field because Invoke calls by name and can't pass arguments to
		// SendAnimTriggerHelper.
		Invoke("SendAnimTriggerHelper", Random.Range(trig.m_delay[0], trig.m_delay[1]));
	}

	private void SendAnimTriggerHelper()
	{
		m_anim.SetTrigger(m_queuedTrigger);
	}
}
