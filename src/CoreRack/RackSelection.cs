using System.Collections.Generic;
using UnityEngine;

namespace CoreRack
{
    /// <summary>
    /// The cells the player has selected on the rack, in order.
    /// </summary>
    [System.Serializable]
    public class RackSelection
    {
        [SerializeField]
        private List<Vector2> m_points = new List<Vector2>();

        public List<Vector2> Points
        {
            get { return m_points; }
        }
    }
}
