using UnityEngine;

namespace VelvaLia.Spline
{
    /// <summary>
    /// Marks the object that holds a spline's scale nodes.
    /// </summary>
    public class TALDEVANSplineScaleNodeRoot : MonoBehaviour
    {
    }
}
