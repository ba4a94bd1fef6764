using Cortex.Core.Desktop;
using Cortex.Core.Features.Privacy;

namespace Cortex.Windows.Storage;

/// <summary>The saved settings seen as strings by key, for the stores that take an <see cref="IKeyValueStore"/>
/// and, as the user's settings, for those that take an <see cref="IUserSettings"/>.</summary>
public sealed class SettingsKeyValueStore(JsonSettingsStore settings) : IKeyValueStore, IUserSettings
{
    public string? GetString(string key) => settings.Get<string?>(key, null);

    public void SetString(string key, string value) => settings.Set(key, value);

    public void Remove(string key) => settings.Remove(key);

    string? IUserSettings.Get(string key) => GetString(key);

    void IUserSettings.Set(string key, string? value)
    {
        if (value is null)
            Remove(key);
        else
            SetString(key, value);
    }
}
