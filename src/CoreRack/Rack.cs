using UnityEngine;

namespace CoreRack
{
    /// <summary>
    /// The board: its pieces are its children, each at its own cell. It sets itself as the session's
    /// rack when it wakes.
    /// </summary>
    public class Rack : MonoBehaviour
    {
        [SerializeField]
        private RackSelection m_selection = new RackSelection();

        public RackSelection Selection
        {
            get { return m_selection; }
        }

        private void Awake()
        {
            GameSession.Rack = this;
        }

        /// <summary>
        /// The active piece among its children at that cell; null when there is none.
        /// </summary>
        public RackPiece GetPiece(Vector2 cell)
        {
            foreach (RackPiece piece in GetComponentsInChildren<RackPiece>())
            {
                if (piece.Cell == cell)
                {
                    return piece;
                }
            }
            return null;
        }
    }
}
