using System;

namespace VelvaLia.Extentions
{
    /// <summary>
    /// A pair whose key is a name.
    /// </summary>
    [Serializable]
    public class UnityNameValuePair<V> : UnityKeyValuePair<string, V>
    {
        public UnityNameValuePair(string key, V value)
            : base(key, value) { }
    }
}
