using UnityEngine;

namespace CoreRack
{
    // Placeholder: issue 5 gives it its behaviour.
    public class Rack : MonoBehaviour
    {
        public RackSelection Selection { get { throw new System.NotImplementedException("issue 5"); } }

        private void Awake()
        {
            GameSession.Rack = this;
        }
        public RackPiece GetPiece(Vector2 cell) { throw new System.NotImplementedException("issue 5"); }
    }
}
