using Cortex.Core.Features.Privacy;

namespace Cortex.Core.Features.VoiceStyle;

/// <summary>
/// The languages the person speaks, as a session tells the server: the saved list (comma-separated codes)
/// while code switching is on, else only the language the assistant listens for.
/// </summary>
public static class SpokenLanguages
{
    public const string Key = "voice_style.spoken_languages";

    /// <summary>
    /// With code switching on: the saved codes, trimmed, lower-cased and each once, or the listening
    /// language when none are saved. Off: the listening language alone.
    /// </summary>
    public static IReadOnlyList<string> ForSession(IUserSettings settings, bool codeSwitching)
    {
        var listening = MintVoiceSettings.From(settings).Language;
        if (!codeSwitching)
            return [listening];
        var saved = (settings.Get(Key) ?? "")
            .Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
            .Select(code => code.ToLowerInvariant())
            .Distinct()
            .ToList();
        return saved.Count > 0 ? saved : [listening];
    }
}
