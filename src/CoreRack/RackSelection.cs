using System.Collections.Generic;
using UnityEngine;

namespace CoreRack
{
    // Placeholder: issue 5 gives it its behaviour.
    public class RackSelection
    {
        public List<Vector2> Points { get { throw new System.NotImplementedException("issue 5"); } }
    }
}
