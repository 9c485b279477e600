// Stand-in for UnityEngine.Material (Unity can't be had here): the texture offsets it holds.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        const string kMainTexture = "_MainTex";

        readonly Dictionary<string, Vector2> m_offsets = new Dictionary<string, Vector2>();

        public Vector2 mainTextureOffset
        {
            get { return GetTextureOffset(kMainTexture); }
            set { SetTextureOffset(kMainTexture, value); }
        }

        public void SetTextureOffset(string name, Vector2 value)
        {
            // Any name is stored here, whereas Unity reports a missing texture property.
            m_offsets[name] = value;
        }

        public Vector2 GetTextureOffset(string name)
        {
            return m_offsets.TryGetValue(name, out Vector2 value) ? value : new Vector2(0f, 0f);
        }
    }
}
