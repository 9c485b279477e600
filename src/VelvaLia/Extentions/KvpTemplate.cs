using System;

namespace VelvaLia.Extentions
{
    /// <summary>
    /// A named pair that keeps its own value; the entries of TALDEVANSerializedDictionaryTemplate.
    /// </summary>
    [Serializable]
    public class KvpTemplate<V> : UnityNameValuePair<V>
    {
        public KvpTemplate(string key, V value)
            : base(key, value) { }
    }
}
