using Cortex.Core.Desktop;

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

    /// <summary>
    /// The pair a plain start uses: the latest pair used, else the system language with the
    /// other side detected.
    /// </summary>
    public static TranslateLanguagePair ForStart(IKeyValueStore? store, string systemLanguage) =>
        TranslateRecentPairs.Load(store).FirstOrDefault() ?? new TranslateLanguagePair(systemLanguage, Detect);

    /// <summary>
    /// The pair a call's request settles on: each language it names, the start pair's for the
    /// rest. Null when both sides come out the same language.
    /// </summary>
    public static TranslateLanguagePair? Settle(TranslateRequest request, IKeyValueStore? store, string systemLanguage)
    {
        var start = ForStart(store, systemLanguage);
        var pair = new TranslateLanguagePair(
            string.IsNullOrWhiteSpace(request.Yours) ? start.Yours : request.Yours.Trim(),
            string.IsNullOrWhiteSpace(request.Theirs) ? start.Theirs : request.Theirs.Trim());
        return string.Equals(pair.Yours, pair.Theirs, StringComparison.OrdinalIgnoreCase) ? null : pair;
    }
}
