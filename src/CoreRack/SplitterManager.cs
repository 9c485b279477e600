using System.Collections.Generic;
using UnityEngine;
using VelvaLia.Extentions;

namespace CoreRack
{
    /// <summary>
    /// Keeps the view object that shows each splitter on the board.
    /// </summary>
    public class SplitterManager : MonoBehaviour
    {
        [SerializeField]
        private List<UnityKeyValuePair<SplitterModifier, GameObject>> m_views = new List<UnityKeyValuePair<SplitterModifier, GameObject>>();

        /// <summary>
        /// Removes the view of that splitter; one without a view changes nothing. The views have no
        /// removal animation, so the view goes at the end of the frame whatever the flag says.
        /// </summary>
        public void RemoveSplitter(SplitterModifier modifier, bool animate)
        {
            int index = m_views.FindIndex(pair => pair.Key == modifier);
            if (index >= 0)
            {
                Destroy(m_views[index].Value);
                m_views.RemoveAt(index);
            }
        }
    }
}
