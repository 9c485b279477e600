using UnityEngine;

public class TALDEVANShadowControl : MonoBehaviour {

	//Make sure this is set to less than the end of the Orthographic camera
	public float ShadowDistance;
	
	// Use this for initialization
	void Start () {
		// Applied once at start; later changes to the field have no effect.
		QualitySettings.shadowDistance = ShadowDistance;
	}
}
