/*
 * Read-only IReadOnlyDictionary over a private Dictionary copy taken in the constructor, so later
 * changes to the source dictionary are not seen. Every member delegates to that copy.
 */
using System.Collections;
using System.Collections.Generic;

namespace jalvoLio
{
    /// <summary>
    /// Read-only wrap of C# dictionary.
    /// </summary>
    internal sealed class ReadOnlyDictionary<TKey, TValue> : IReadOnlyDictionary<TKey, TValue>
    {
        private readonly IDictionary<TKey, TValue> _dic;

        public ReadOnlyDictionary(IDictionary<TKey, TValue> dic)
        {
            // The copy uses the default key comparer, and a null dic throws, as the Dictionary
            // copy constructor does.
            _dic = new Dictionary<TKey, TValue>(dic);
        }

        public TValue this[TKey key]
        {
            get
            {
                // A missing key throws KeyNotFoundException rather than returning a default value.
                return _dic[key];
            }
        }

        public int Count
        {
            get
            {
                return _dic.Count;
            }
        }

        public IEnumerable<TKey> Keys
        {
            get
            {
                return _dic.Keys;
            }
        }

        public IEnumerable<TValue> Values
        {
            get
            {
                return _dic.Values;
            }
        }

        public bool ContainsKey(TKey key)
        {
            return _dic.ContainsKey(key);
        }

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            // Enumeration goes over the internal copy, never the source dictionary.
            return _dic.GetEnumerator();
        }

        public bool TryGetValue(TKey key, out TValue value)
        {
            return _dic.TryGetValue(key, out value);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _dic.GetEnumerator();
        }
    }
}
