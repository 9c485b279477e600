using UnityEngine;

// Placeholder: issue 5 gives it its behaviour.
public class MapRegionManager : MonoBehaviour
{
    public static MapRegionManager Instance { get { throw new System.NotImplementedException("issue 5"); } }
    public string LoadedVignetteName { get { throw new System.NotImplementedException("issue 5"); } }
}
