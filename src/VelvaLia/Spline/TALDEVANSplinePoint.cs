using UnityEngine;

namespace VelvaLia.Spline
{
    // Placeholder: issue 4 gives it its behaviour.
    public class TALDEVANSplinePoint : MonoBehaviour
    {
        public float Length { get { throw new System.NotImplementedException("issue 4"); } set { throw new System.NotImplementedException("issue 4"); } }
        public float tVal { get { throw new System.NotImplementedException("issue 4"); } }
        public GameObject Weld { get { throw new System.NotImplementedException("issue 4"); } set { throw new System.NotImplementedException("issue 4"); } }
    }
}
