/*
 * Builds a read-only dictionary from a sequence of key/value pairs, using the project's own
 * read-only dictionary type.
 */
using System.Collections.Generic;

namespace System.Collections.Generic
{
    internal static class EnumerableExt
    {
        public static IReadOnlyDictionary<TKey, TValue> ToReadOnlyDictionary<TKey, TValue>(this IEnumerable<KeyValuePair<TKey, TValue>> pairs)
        {
            return new jalvoLio.ReadOnlyDictionary<TKey, TValue>(pairs);
        }
    }
}
