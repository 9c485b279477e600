using UnityEngine;

namespace CoreRack
{
    // Placeholder: issue 5 gives it its behaviour.
    public class SelectionHighlight
    {
        public void RemoveFruitHighlight(Transform fruit) { throw new System.NotImplementedException("issue 5"); }
    }
}
