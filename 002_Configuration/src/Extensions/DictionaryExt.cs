/*
 * Wraps a mutable dictionary in the project's own read-only dictionary type, returned through the
 * standard read-only interface.
 */
using System.Collections.Generic;

namespace System.Collections.Generic
{
    internal static class DictionaryExt
    {
        public static IReadOnlyDictionary<TKey, TValue> ToReadOnlyDictionary<TKey, TValue>(this IDictionary<TKey, TValue> dic)
        {
            return new jalvoLio.ReadOnlyDictionary<TKey, TValue>(dic);
        }
    }
}
