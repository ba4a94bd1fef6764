using Cortex.Core.Desktop;

namespace Cortex.Windows.Storage;

/// <summary>The saved settings seen as strings by key, for the stores that take an <see cref="IKeyValueStore"/>.</summary>
public sealed class SettingsKeyValueStore(JsonSettingsStore settings) : IKeyValueStore
{
    public string? GetString(string key) => settings.Get<string?>(key, null);

    public void SetString(string key, string value) => settings.Set(key, value);

    public void Remove(string key) => settings.Remove(key);
}
