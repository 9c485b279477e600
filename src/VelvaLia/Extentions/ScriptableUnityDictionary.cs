/*
 * An abstract ScriptableObject dictionary over a list of key-value pairs that each subclass
 * supplies. Reads go through the UnityDictionaryPairs helpers on that list. Every write is routed
 * to the subclass's SetKeyValuePair, and Clear hands null to the list setter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace VelvaLia.Extentions
{
    /// <summary>
    /// UnityDictionary as a ScriptableObject asset: the same surface over KeyValuePairs and
    /// SetKeyValuePair.
    /// </summary>
    [Serializable]
    public abstract class ScriptableUnityDictionary<K, V> : ScriptableObject, IDictionary<K, V>
    {
        protected abstract List<UnityKeyValuePair<K, V>> KeyValuePairs { get; set; }

        protected abstract void SetKeyValuePair(K key, V value);

        public V this[K key]
        {
            // Reads use the shared helper; writes add or replace through the subclass.
            get { return UnityDictionaryPairs.Get(KeyValuePairs, key); }
            set { SetKeyValuePair(key, value); }
        }

        public ICollection<K> Keys
        {
            // ConvertAll builds a new list on each call, so editing Keys or Values does not change
            // the dictionary.
            get { return KeyValuePairs.ConvertAll(pair => pair.Key); }
        }

        public ICollection<V> Values
        {
            get { return KeyValuePairs.ConvertAll(pair => pair.Value); }
        }

        public int Count
        {
            get { return KeyValuePairs.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public void Add(K key, V value)
        {
            // Add checks the key with CheckAdd before writing, which the indexer's setter does not
            // do.
            UnityDictionaryPairs.CheckAdd(KeyValuePairs, key);
            SetKeyValuePair(key, value);
        }

        public void Add(KeyValuePair<K, V> item)
        {
            Add(item.Key, item.Value);
        }

        public void Clear()
        {
            // The subclass's setter decides how a null list empties the entries.
            KeyValuePairs = null;
        }

        public bool Contains(KeyValuePair<K, V> item)
        {
            return UnityDictionaryPairs.Contains(KeyValuePairs, item);
        }

        public bool ContainsKey(K key)
        {
            return UnityDictionaryPairs.Find(KeyValuePairs, key) != null;
        }

        public void CopyTo(KeyValuePair<K, V>[] array, int arrayIndex)
        {
            // Copies converted pairs, so the array does not share entries with the stored list.
            UnityDictionaryPairs.ToPairs(KeyValuePairs).CopyTo(array, arrayIndex);
        }

        public IEnumerator<KeyValuePair<K, V>> GetEnumerator()
        {
            return UnityDictionaryPairs.ToPairs(KeyValuePairs).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Removal writes a null value, which the subclasses' SetKeyValuePair takes as "remove".
        /// </summary>
        public bool Remove(K key)
        {
            // A missing key returns false with no write.
            if (!ContainsKey(key))
            {
                return false;
            }
            SetKeyValuePair(key, default(V));
            return true;
        }

        public bool Remove(KeyValuePair<K, V> item)
        {
            // Removes only when both key and value match, since Contains checks the whole pair
            // before the key is removed.
            return Contains(item) && Remove(item.Key);
        }

        public bool TryGetValue(K key, out V value)
        {
            return UnityDictionaryPairs.TryGetValue(KeyValuePairs, key, out value);
        }
    }
}
