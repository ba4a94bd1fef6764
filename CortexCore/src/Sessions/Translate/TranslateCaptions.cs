namespace Cortex.Core.Sessions.Translate;

/// <summary>
/// The on-page captions of a live translation: the latest line in the other language, what was
/// heard, the language's name, and the words shown while nothing has been said yet.
/// </summary>
public sealed record TranslateCaptions(string? Text, string? Heard, string? LanguageName)
{
    /// <summary>What the panel says before the first line.</summary>
    public string Empty => "Captions show here as people speak.";

    /// <summary>Nothing captioned yet.</summary>
    public bool IsEmpty => string.IsNullOrEmpty(Text);
}
