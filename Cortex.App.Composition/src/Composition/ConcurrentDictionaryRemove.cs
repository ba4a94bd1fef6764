using System.Collections.Concurrent;

namespace Cortex.App.Composition;

/// <summary>Removing a key from a concurrent dictionary without asking for the value it held.</summary>
static class ConcurrentDictionaryRemove
{
    /// <summary>Removes <paramref name="key"/>; false when it was not there.</summary>
    public static bool Remove<TKey, TValue>(this ConcurrentDictionary<TKey, TValue> dictionary, TKey key)
        where TKey : notnull
        => dictionary.TryRemove(key, out _);
}
