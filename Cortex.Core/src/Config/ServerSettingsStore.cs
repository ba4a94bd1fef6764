using Cortex.Core.Desktop;

namespace Cortex.Core.Config;

/// <summary>
/// The server addresses saved in the settings, under the same names as the environment variables
/// they stand over.
/// </summary>
public sealed class ServerSettingsStore(IKeyValueStore store)
{
    const string Prefix = "server.";

    static readonly string[] Keys =
    [
        AppConfig.ApiBaseUrlKey, AppConfig.VoiceAgentWsUrlKey, AppConfig.CognitoUrlKey, AppConfig.CognitoClientIdKey,
    ];

    /// <summary>Why the saved values were not used at start; null when they were, or there were none.</summary>
    public string? IgnoredReason { get; set; }

    /// <summary>The saved values by their config key, for <see cref="AppConfig.LoadWithSaved"/>.</summary>
    public IReadOnlyDictionary<string, string?> AsConfigValues() =>
        Keys.ToDictionary(key => key, key => store.GetString(Prefix + key));
}
