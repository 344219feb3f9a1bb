/*
 * Copies a read-only dictionary's pairs into a new mutable dictionary; the two-selector call
 * resolves to LINQ, not to this method.
 */
using System.Collections.Generic;
using System.Linq;

namespace System.Collections.Generic
{
    internal static class ReadOnlyDictionaryExt
    {
        public static IDictionary<TKey, TValue> ToDictionary<TKey, TValue>(this IReadOnlyDictionary<TKey, TValue> readOnlyDic)
        {
            return readOnlyDic.ToDictionary(kvp => kvp.Key, kvp => kvp.Value);
        }
    }
}
