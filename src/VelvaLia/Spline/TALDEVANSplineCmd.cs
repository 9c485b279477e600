using UnityEngine;

namespace VelvaLia.Spline
{
    // Placeholder: issue 4 gives it its behaviour.
    [System.Serializable]
    public class TALDEVANSplineCmd
    {
        public GameObject GameObj;
        public GameObject Locator;
        public float fValue;
        public int iValue;
        public string AuxStrValue;
    }
}
