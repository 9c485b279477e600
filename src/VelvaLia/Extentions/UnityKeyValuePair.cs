using System;
using UnityEngine;

namespace VelvaLia.Extentions
{
    /// <summary>
    /// A key and its value as the serialized dictionaries store them. The constructor sets both
    /// through the virtual properties, so a subclass that keeps them elsewhere gets them.
    /// </summary>
    [Serializable]
    public class UnityKeyValuePair<K, V>
    {
        [SerializeField]
        private K m_key;
        [SerializeField]
        private V m_value;

        public UnityKeyValuePair()
        {
        }

        public UnityKeyValuePair(K key, V value)
        {
            Key = key;
            Value = value;
        }

        public virtual K Key
        {
            get { return m_key; }
            set { m_key = value; }
        }

        public virtual V Value
        {
            get { return m_value; }
            set { m_value = value; }
        }
    }
}
