namespace Cortex.Core.Sessions.Translate;

/// <summary>
/// The two languages of a translated call: the one you speak and the one the other side speaks.
/// The other side's "auto" means its language is detected as it speaks.
/// </summary>
public sealed record TranslateLanguagePair(string Yours, string Theirs)
{
    /// <summary>The code that stands for a language detected as it is spoken.</summary>
    public const string Detect = "auto";

    /// <summary>Whether the other side's language is detected rather than chosen.</summary>
    public bool IsDetecting => Theirs == Detect;

    /// <summary>
    /// Reads a stored pair, "yours,theirs" such as "en,es"; null for a missing value or one
    /// that is not two codes.
    /// </summary>
    public static TranslateLanguagePair? Parse(string? stored)
    {
        var parts = (stored ?? "").Split(',', StringSplitOptions.TrimEntries);
        return parts.Length == 2 && parts[0].Length > 0 && parts[1].Length > 0
            ? new TranslateLanguagePair(parts[0], parts[1])
            : null;
    }
}
