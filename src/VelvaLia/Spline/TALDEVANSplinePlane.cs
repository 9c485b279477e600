using UnityEngine;

namespace VelvaLia.Spline
{
    /// <summary>
    /// The edit plane of a spline; the spline finds it among its children.
    /// </summary>
    public class TALDEVANSplinePlane : MonoBehaviour
    {
    }
}
