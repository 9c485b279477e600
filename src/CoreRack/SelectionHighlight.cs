using System.Collections.Generic;
using UnityEngine;
using VelvaLia.Extentions;

namespace CoreRack
{
    /// <summary>
    /// Keeps the highlight object shown over each highlighted fruit.
    /// </summary>
    [System.Serializable]
    public class SelectionHighlight
    {
        [SerializeField]
        private List<UnityKeyValuePair<Transform, GameObject>> m_highlights = new List<UnityKeyValuePair<Transform, GameObject>>();

        /// <summary>
        /// Removes that fruit's highlight (it goes at the end of the frame); a fruit without one
        /// changes nothing.
        /// </summary>
        public void RemoveFruitHighlight(Transform fruit)
        {
            int index = m_highlights.FindIndex(pair => pair.Key == fruit);
            if (index >= 0)
            {
                Object.Destroy(m_highlights[index].Value);
                m_highlights.RemoveAt(index);
            }
        }
    }
}
