using UnityEngine;

// Placeholder: issue 5 gives it its behaviour.
public class TALDEVAN_fxobj : MonoBehaviour
{
    public float GetLengthOfLongestParticle(GameObject obj) { throw new System.NotImplementedException("issue 5"); }
    public void PlaceGameObject(Vector3 target, float distance) { throw new System.NotImplementedException("issue 5"); }
}
