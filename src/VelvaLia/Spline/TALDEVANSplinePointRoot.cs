using UnityEngine;

namespace VelvaLia.Spline
{
    /// <summary>
    /// Marks the object that holds a spline's control points.
    /// </summary>
    public class TALDEVANSplinePointRoot : MonoBehaviour
    {
    }
}
