namespace Cortex.Core.Config;

/// <summary>
/// The servers the app talks to: the assistant's API, its voice agent's WebSocket and the
/// sign-in service. Each comes from a saved server setting, else from the environment variable
/// of the same name, else the assistant's stand-in on this machine.
/// </summary>
public sealed record AppConfig(Uri ApiBaseUrl, Uri VoiceAgentWsUrl, CognitoConfig Cognito)
{
    public const string ApiBaseUrlKey = "CORTEX_API_BASE_URL";
    public const string VoiceAgentWsUrlKey = "CORTEX_VOICE_AGENT_WS_URL";
    public const string CognitoUrlKey = "CORTEX_COGNITO_URL";
    public const string CognitoClientIdKey = "CORTEX_COGNITO_CLIENT_ID";

    /// <summary>The stand-in's address when nothing says otherwise (stubs/AssistantServer's default port).</summary>
    public const string LocalBase = "http://127.0.0.1:5080/";

    /// <summary>
    /// The config from the environment with the saved values over it. Saved values that are not
    /// usable (an address that is not absolute) are all left out, and why comes back as
    /// <paramref name="ignored"/>.
    /// </summary>
    public static AppConfig LoadWithSaved(IReadOnlyDictionary<string, string?> saved, out FormatException? ignored)
    {
        ignored = null;
        var environment = Load(key => Environment.GetEnvironmentVariable(key));
        try
        {
            return Load(key => saved.TryGetValue(key, out var value) && !string.IsNullOrWhiteSpace(value)
                ? value
                : Environment.GetEnvironmentVariable(key));
        }
        catch (FormatException e)
        {
            ignored = e;
            return environment;
        }
    }

    /// <summary>Reads each setting by its key; a missing one takes the stand-in's default.</summary>
    private static AppConfig Load(Func<string, string?> read)
    {
        var api = Address(read, ApiBaseUrlKey, LocalBase);
        return new AppConfig(
            api,
            Address(read, VoiceAgentWsUrlKey, (api.Scheme == Uri.UriSchemeHttps ? "wss://" : "ws://") + api.Authority + "/agent"),
            new CognitoConfig(Address(read, CognitoUrlKey, new Uri(api, "cognito/").ToString()),
                Value(read, CognitoClientIdKey) ?? "cortex-desktop"));
    }

    private static string? Value(Func<string, string?> read, string key) =>
        read(key) is { } value && !string.IsNullOrWhiteSpace(value) ? value.Trim() : null;

    private static Uri Address(Func<string, string?> read, string key, string fallback)
    {
        var text = Value(read, key) ?? fallback;
        return Uri.TryCreate(text, UriKind.Absolute, out var uri)
            ? uri
            : throw new FormatException($"{key} is not an absolute address: {text}");
    }
}
