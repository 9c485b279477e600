using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Deals every value from min to max inclusive once, in random order, then shuffles them again:
/// (0, 4) gives each of 0 to 4 once in every five calls.
/// </summary>
[System.Serializable]
public class TALDEVANRandomSequence
{
	[SerializeField]
	private int m_min;
	[SerializeField]
	private int m_max;

	[SerializeField]
	private List<int> m_remaining = new List<int>();

	public TALDEVANRandomSequence(int min, int max)
	{
		m_min = min;
		m_max = max;
	}

	public int GetNext()
	{
		if (m_remaining.Count == 0)
		{
			for (int value = m_min; value <= m_max; value++)
			{
				m_remaining.Add(value);
			}
		}
		int index = Random.Range(0, m_remaining.Count);
		int next = m_remaining[index];
		m_remaining.RemoveAt(index);
		return next;
	}
}
