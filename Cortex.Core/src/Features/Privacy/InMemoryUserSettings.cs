using System.Collections.Concurrent;

namespace Cortex.Core.Features.Privacy;

/// <summary>User settings held in memory only, for fixtures and tests.</summary>
public sealed class InMemoryUserSettings : IUserSettings
{
    private readonly ConcurrentDictionary<string, string> values = new();

    public string? Get(string key) => values.TryGetValue(key, out var value) ? value : null;

    public void Set(string key, string? value)
    {
        if (value is null) values.TryRemove(key, out _);
        else values[key] = value;
    }
}
