// Stand-in for UnityEngine.Renderer (Unity can't be had here): no drawing, only its own material.
namespace UnityEngine
{
    public class Renderer : Component
    {
        Material m_material;

        // As in Unity, the renderer's own copy, made on first use.
        public Material material
        {
            get { return m_material ?? (m_material = new Material()); }
            set { m_material = value; }
        }
    }
}
