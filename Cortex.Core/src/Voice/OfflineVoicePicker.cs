namespace Cortex.Core.Voice;

/// <summary>Picks the installed voice to speak a language with.</summary>
public static class OfflineVoicePicker
{
    /// <summary>
    /// The preferred voice when it speaks the language, else the first voice whose language
    /// matches the tag's language part ("es" matches "es-MX"); null when none does.
    /// </summary>
    public static OfflineVoice? Pick(IReadOnlyList<OfflineVoice> voices, string language, string? preferred)
    {
        var speaking = voices.Where(voice => SameLanguage(voice.Language, language)).ToList();
        return speaking.FirstOrDefault(voice => voice.Id == preferred) ?? speaking.FirstOrDefault();
    }

    private static bool SameLanguage(string a, string b) =>
        string.Equals(Primary(a), Primary(b), StringComparison.OrdinalIgnoreCase);

    private static string Primary(string tag) => tag.Split('-', '_')[0];
}
