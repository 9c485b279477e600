using UnityEngine;

namespace VelvaLia.Spline
{
    /// <summary>
    /// A command a trigger node sends by name to the object of the evaluator that passes it, with the
    /// command itself as the argument, at once or after its delay.
    /// </summary>
    [System.Serializable]
    public class TALDEVANSplineCmd
    {
        //! Name of the method called on the evaluator's object.
        public string MethodName;
        //! Seconds between passing the node and sending the command; 0 sends it at once.
        public float Delay;
        public GameObject GameObj;
        public GameObject Locator;
        public float fValue;
        public int iValue;
        public string AuxStrValue;
    }
}
