namespace Cortex.Core.Sessions.Translate;

/// <summary>
/// The on-page captions of a live translation: the languages they are shown in, the latest line
/// in its translated language, what was heard, that language's code, and the words shown while
/// nothing has been said yet.
/// </summary>
public sealed record TranslateCaptions(IReadOnlyList<string> Languages, string? Text, string? Heard, string? Language)
{
    /// <summary>What the panel says before the first line.</summary>
    public string Empty => "Captions show here as people speak.";

    /// <summary>Nothing captioned yet.</summary>
    public bool IsEmpty => string.IsNullOrEmpty(Text);

    /// <summary>The caption's language by name, "Arabic"; null without one.</summary>
    public string? LanguageName => Language is null ? null : TranslateLines.Name(Language) ?? Language;
}
