using UnityEngine;

namespace CoreRack
{
    // Placeholder: issue 5 gives it its behaviour.
    public class SplitterModifier : MonoBehaviour
    {
        public RackConstants.VerticalDirection Direction { get { throw new System.NotImplementedException("issue 5"); } }
    }
}
