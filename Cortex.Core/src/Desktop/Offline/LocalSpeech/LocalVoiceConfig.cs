namespace Cortex.Core.Desktop.Offline.LocalSpeech;

/// <summary>Where offline speaking goes: a voice server on this computer.</summary>
/// <param name="Url">The speaking address.</param>
public sealed record LocalVoiceConfig(Uri Url)
{
    /// <summary>The variable that sets the speaking address, ahead of the saved one (developer builds only).</summary>
    public const string Variable = "CORTEX_LOCAL_TTS_URL";

    /// <summary>The saved speech server address, shared by listening and speaking.</summary>
    public const string SavedKey = "offline.serverUrl";

    /// <summary>
    /// Where this process speaks offline: in a developer build the variable when it parses, else the saved
    /// speech server address when it is absolute, else <see cref="LocalSpeechSettings.DefaultUrl"/>.
    /// </summary>
    public static LocalVoiceConfig FromProcess(Cortex.Core.Features.Privacy.IUserSettings settings, bool developer)
    {
        if (developer && Environment.GetEnvironmentVariable(Variable) is { } set && TryParse(set, out var config))
            return config!;
        return Uri.TryCreate(settings.Get(SavedKey)?.Trim(), UriKind.Absolute, out var saved)
            ? new(saved)
            : new(LocalSpeechSettings.DefaultUrl);
    }

    /// <summary>Accepts an absolute http or https address, trimmed.</summary>
    public static bool TryParse(string text, out LocalVoiceConfig? config)
    {
        config = Uri.TryCreate(text.Trim(), UriKind.Absolute, out var url) && url.Scheme is "http" or "https"
            ? new(url)
            : null;
        return config is not null;
    }
}
