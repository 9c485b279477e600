/*
 * Each helper scans the list from the front, comparing keys with EqualityComparer<K>.Default, so a
 * null key is looked up like any other. Get and CheckAdd turn a missed or found key into the
 * exception IDictionary expects.
 */
using System;
using System.Collections.Generic;

namespace VelvaLia.Extentions
{
    /// <summary>
    /// The lookups that UnityDictionary and ScriptableUnityDictionary share over a list of pairs;
    /// the first pair with a key is the one found.
    /// </summary>
    internal static class UnityDictionaryPairs
    {
        public static UnityKeyValuePair<K, V> Find<K, V>(List<UnityKeyValuePair<K, V>> pairs, K key)
        {
            return pairs.Find(pair => EqualityComparer<K>.Default.Equals(pair.Key, key));
        }

        public static bool TryGetValue<K, V>(List<UnityKeyValuePair<K, V>> pairs, K key, out V value)
        {
            UnityKeyValuePair<K, V> pair = Find(pairs, key);
            // A missing key gives default(V), for example 0 for int, so only the bool result tells
            // a stored 0 from an absent key.
            value = pair != null ? pair.Value : default(V);
            return pair != null;
        }

        public static V Get<K, V>(List<UnityKeyValuePair<K, V>> pairs, K key)
        {
            V value;
            if (!TryGetValue(pairs, key, out value))
            {
                throw new KeyNotFoundException("No entry for " + key);
            }
            return value;
        }

        public static void CheckAdd<K, V>(List<UnityKeyValuePair<K, V>> pairs, K key)
        {
            if (Find(pairs, key) != null)
            {
                throw new ArgumentException("An entry for " + key + " exists already.");
            }
        }

        public static bool Contains<K, V>(List<UnityKeyValuePair<K, V>> pairs, KeyValuePair<K, V> item)
        {
            V value;
            // Both key and value must match; values are compared with EqualityComparer<V>.Default.
            return TryGetValue(pairs, item.Key, out value) && EqualityComparer<V>.Default.Equals(value, item.Value);
        }

        public static List<KeyValuePair<K, V>> ToPairs<K, V>(List<UnityKeyValuePair<K, V>> pairs)
        {
            // Copies into a new list of KeyValuePair, giving callers a snapshot.
            return pairs.ConvertAll(pair => new KeyValuePair<K, V>(pair.Key, pair.Value));
        }
    }
}
