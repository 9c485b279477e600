using UnityEngine;

namespace CoreRack
{
    /// <summary>
    /// The splitter on a piece; the line it splits along is its setting.
    /// </summary>
    public class SplitterModifier : MonoBehaviour
    {
        [SerializeField]
        private RackConstants.VerticalDirection m_direction;

        public RackConstants.VerticalDirection Direction
        {
            get { return m_direction; }
        }
    }
}
