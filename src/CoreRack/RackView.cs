using UnityEngine;

namespace CoreRack
{
    // Placeholder: issue 5 gives it its behaviour.
    public class RackView : MonoBehaviour
    {
        public GameObject _root;
        public SplitterManager _splitterManager;
        public SelectionHighlight SelectionHighlight { get { throw new System.NotImplementedException("issue 5"); } }

        private void Awake()
        {
            GameSession.RackView = this;
        }
    }
}
