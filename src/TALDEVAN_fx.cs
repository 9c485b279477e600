using UnityEngine;

// Placeholder: issue 5 gives it its behaviour.
public static class TALDEVAN_fx
{
    public static GameObject OneShot(GameObject prefab, Vector3 position, Vector3 euler) { throw new System.NotImplementedException("issue 5"); }
    public static GameObject OneShotParent(Transform parent, GameObject prefab, Vector3 position, Vector3 euler) { throw new System.NotImplementedException("issue 5"); }
}
