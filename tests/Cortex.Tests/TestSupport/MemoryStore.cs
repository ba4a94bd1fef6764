using Cortex.Core.Desktop;

namespace Cortex.Tests;

/// <summary>Saved values kept in memory, for the view models and stores that take an <see cref="IKeyValueStore"/>.</summary>
public sealed class MemoryStore : IKeyValueStore
{
    public Dictionary<string, string> Values { get; } = [];

    public string? GetString(string key) => Values.GetValueOrDefault(key);

    public void SetString(string key, string value) => Values[key] = value;

    public void Remove(string key) => Values.Remove(key);
}
