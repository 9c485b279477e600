using UnityEngine;

namespace CoreRack
{
    /// <summary>
    /// A piece on the rack: its cell, food and frost layers are its settings, the object that shows
    /// it is its fruit, and its modifiers are components on its object.
    /// </summary>
    public class RackPiece : MonoBehaviour
    {
        [SerializeField]
        private Vector2 m_cell;
        [SerializeField]
        private int m_foodIndex;
        [SerializeField]
        private int m_frostCount;
        [SerializeField]
        private Transform m_fruit;

        public Vector2 Cell
        {
            get { return m_cell; }
        }

        public int FoodIndex
        {
            get { return m_foodIndex; }
        }

        public int FrostCount
        {
            get { return m_frostCount; }
        }

        public Transform fruit
        {
            get { return m_fruit; }
        }

        /// <summary>
        /// Takes off one layer of frost; a piece without frost stays at zero.
        /// </summary>
        public void BreakFrostLayer()
        {
            if (m_frostCount > 0)
            {
                m_frostCount--;
            }
        }

        public T GetModifier<T>() where T : Component
        {
            return GetComponent<T>();
        }

        public SplitterModifier GetSplitter()
        {
            return GetModifier<SplitterModifier>();
        }

        /// <summary>
        /// Removes the modifier's component from the piece (it goes at the end of the frame).
        /// </summary>
        public void RemoveModifier(Component modifier)
        {
            Destroy(modifier);
        }
    }
}
