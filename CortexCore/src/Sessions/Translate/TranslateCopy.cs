namespace Cortex.Core.Sessions.Translate;

/// <summary>The words a translation call is described in.</summary>
public static class TranslateCopy
{
    /// <summary>
    /// The pair, placed after "Translating": " · English ↔ Spanish". A detecting side reads as the
    /// language detected, or "any language" before one is.
    /// </summary>
    public static string PlaceSuffix(TranslateLanguagePair pair, string? detected) =>
        $" · {Side(pair.Yours, null)} ↔ {Side(pair.Theirs, detected)}";

    /// <summary>The tip while translating: "Translating English ↔ Spanish".</summary>
    public static string On(TranslateLanguagePair pair, string? detected) =>
        $"Translating {Side(pair.Yours, null)} ↔ {Side(pair.Theirs, detected)}";

    private static string Side(string code, string? detected) =>
        code == TranslateLanguagePair.Detect
            ? detected is null ? "any language" : TranslateLines.Name(detected) ?? detected
            : TranslateLines.Name(code) ?? code;
}
