using UnityEngine;

namespace CoreRack
{
    // Placeholder: issue 5 gives it its behaviour.
    public class RackPiece : MonoBehaviour
    {
        public int FoodIndex { get { throw new System.NotImplementedException("issue 5"); } }
        public int FrostCount { get { throw new System.NotImplementedException("issue 5"); } }
        public Transform fruit { get { throw new System.NotImplementedException("issue 5"); } }
        public void BreakFrostLayer() { throw new System.NotImplementedException("issue 5"); }
        public T GetModifier<T>() where T : Component { throw new System.NotImplementedException("issue 5"); }
        public SplitterModifier GetSplitter() { throw new System.NotImplementedException("issue 5"); }
        public void RemoveModifier(Component modifier) { throw new System.NotImplementedException("issue 5"); }
    }
}
