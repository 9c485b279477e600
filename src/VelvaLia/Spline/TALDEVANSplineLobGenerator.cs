using System.Collections.Generic;
using UnityEngine;

namespace VelvaLia.Spline
{
    // Placeholder: issue 4 gives it its behaviour.
    public class TALDEVANSplineLobGenerator : MonoBehaviour
    {
        public GameObject StartLocator { get { throw new System.NotImplementedException("issue 4"); } set { throw new System.NotImplementedException("issue 4"); } }
        public List<GameObject> EndLocators { get { throw new System.NotImplementedException("issue 4"); } set { throw new System.NotImplementedException("issue 4"); } }
        public void GenerateLob() { throw new System.NotImplementedException("issue 4"); }
    }
}
