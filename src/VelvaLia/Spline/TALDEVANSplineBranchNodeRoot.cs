using UnityEngine;

namespace VelvaLia.Spline
{
    /// <summary>
    /// Marks the object that holds a spline's branch nodes.
    /// </summary>
    public class TALDEVANSplineBranchNodeRoot : MonoBehaviour
    {
    }
}
