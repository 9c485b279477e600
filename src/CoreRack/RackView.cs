using UnityEngine;

namespace CoreRack
{
    /// <summary>
    /// What shows the board: the root the vignettes parent to, the splitters' views and the
    /// selection's highlights. It sets itself as the session's rack view when it wakes.
    /// </summary>
    public class RackView : MonoBehaviour
    {
        public GameObject _root;
        public SplitterManager _splitterManager;
        [SerializeField]
        private SelectionHighlight m_selectionHighlight = new SelectionHighlight();

        public SelectionHighlight SelectionHighlight
        {
            get { return m_selectionHighlight; }
        }

        private void Awake()
        {
            GameSession.RackView = this;
        }
    }
}
