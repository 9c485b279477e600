using UnityEngine;

public class ESPUVScroller : MonoBehaviour {

    public float UScrollSpeed;
    public float VScrollSpeed;

    Renderer m_renderer;
	// Use this for initialization
	void Start () {
        m_renderer = GetComponent<Renderer>();
	}
	
	// Update is called once per frame
	void Update () {
        // Modulo keeps the offset in (-1, 1), e.g. time 12.5 at speed 0.1 gives 0.25, which limits
        // float precision loss as time grows.
        Vector2 offset = new Vector2(Time.time * UScrollSpeed % 1, Time.time * VScrollSpeed % 1);
        // Accessing .material creates a per-renderer material copy, so scrolling does not affect
        // other objects sharing it.
        m_renderer.material.SetTextureOffset("_MainTex", offset);
	}
}
