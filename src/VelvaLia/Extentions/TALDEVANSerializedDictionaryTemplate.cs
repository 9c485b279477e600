using System;
using System.Collections.Generic;
using UnityEngine;

namespace VelvaLia.Extentions
{
    /// <summary>
    /// A string-keyed dictionary kept as a serialized list of KVP entries, which the subclass builds
    /// with KVTConstructor. A null value for an existing key removes its entry.
    /// </summary>
    [Serializable]
    public abstract class TALDEVANSerializedDictionaryTemplate<V, KVP> : UnityDictionary<V>
        where KVP : UnityKeyValuePair<string, V>
    {
        [SerializeField]
        private List<KVP> m_entries = new List<KVP>();

        protected abstract Func<string, V, KVP> KVTConstructor { get; }

        protected override List<UnityKeyValuePair<string, V>> KeyValuePairs {
            get {
                return m_entries.ConvertAll (x => (UnityKeyValuePair<string, V>)x);
            }
            set {
                if (value == null) {
                    m_entries = new List<KVP> ();
                    return;
                }
                m_entries = value.ConvertAll (x => KVTConstructor (x.Key, x.Value));
            }
        }

        protected override void SetKeyValuePair (string k, V v)
        {
            int exists = m_entries.FindIndex (x => x.Key == k);
            if (exists != -1) {
                if (v == null) {
                    m_entries.RemoveAt (exists);
                } else {
                    m_entries [exists] = KVTConstructor (k, v);
                }
            } else {
                m_entries.Add (KVTConstructor (k, v));
            }
        }
    }
}
