using UnityEngine;

namespace VelvaLia.Spline
{
    /// <summary>
    /// Marks the object that holds a spline's rotation nodes.
    /// </summary>
    public class TALDEVANSplineRotationNodeRoot : MonoBehaviour
    {
    }
}
