using UnityEngine;

namespace VelvaLia.Spline
{
    /// <summary>
    /// Marks the object that holds a spline's anchor nodes.
    /// </summary>
    public class TALDEVANSplineAnchorNodeRoot : MonoBehaviour
    {
    }
}
