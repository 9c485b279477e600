using UnityEngine;

namespace VelvaLia.Spline
{
    /// <summary>
    /// Marks the object that holds a spline's trigger nodes.
    /// </summary>
    public class TALDEVANSplineTriggerNodeRoot : MonoBehaviour
    {
    }
}
